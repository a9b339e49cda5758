// A stand-in for the OpenSocial people service, which these machines cannot reach. It answers
// GET /feeds/people/{id} with an Atom entry and GET /feeds/people/{id}/friends with an Atom feed,
// built from people.txt beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace OpenSocial.Net.Stubs {
	#region PeopleService

	/// <summary>
	/// Serves the people in a data file over HttpListener until stopped.
	/// </summary>
	public class PeopleService {

		#region Constructor

		public PeopleService(string prefix, string dataFile) {
			foreach (string line in File.ReadAllLines(dataFile)) {
				if (line.Trim().Length == 0 || line.StartsWith("#")) {
					continue;
				}

				string[] f = line.Split('|');
				_people[f[0]] = f;
			}

			_listener.Prefixes.Add(prefix);
		}

		#endregion


		#region Public Methods

		public static void Main(string[] args) {
			string prefix = args.Length > 0 ? args[0] : "http://localhost:8087/";
			PeopleService service = new PeopleService(prefix, Path.Combine(AppContext.BaseDirectory, "people.txt"));
			service.Start();
			Console.WriteLine("People service stand-in listening on {0}", prefix);
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start() {
			_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public void Stop() {
			_listener.Close();
		}

		#endregion


		#region Private Methods

		private void Serve() {
			while (_listener.IsListening) {
				HttpListenerContext ctx;

				try {
					ctx = _listener.GetContext();
				} catch (Exception) {
					return;
				}

				Answer(ctx);
			}
		}

		private void Answer(HttpListenerContext ctx) {
			string[] path = ctx.Request.Url.AbsolutePath.Trim('/').Split('/');
			string auth = ctx.Request.Headers["Authorization"];
			string domain = ctx.Request.Url.GetLeftPart(UriPartial.Authority);
			bool known = path.Length >= 3 && path[0] == "feeds" && path[1] == "people" && _people.ContainsKey(path[2]);
			XElement body = null;

			// A token is only taken in the form the service knows.
			if (auth != null && !auth.StartsWith("GoogleLogin auth=")) {
				ctx.Response.StatusCode = 401;
			}
			else if (known && path.Length == 3) {
				body = Entry(domain, _people[path[2]]);
			}
			else if (known && path.Length == 4 && path[3] == "friends") {
				string[] person = _people[path[2]];
				body = new XElement(Atom + "feed",
					new XElement(Atom + "id", string.Format("{0}/feeds/people/{1}/friends", domain, person[0])),
					new XElement(Atom + "title", string.Format("Friends of {0}", person[1])),
					new XElement(Atom + "updated", person[2]),
					person[4].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(id => Entry(domain, _people[id])));
			}
			else {
				ctx.Response.StatusCode = 404;
			}

			if (body != null) {
				byte[] data = Encoding.UTF8.GetBytes(body.ToString());
				ctx.Response.ContentType = "application/atom+xml; charset=utf-8";
				ctx.Response.OutputStream.Write(data, 0, data.Length);
			}

			ctx.Response.Close();
		}

		private static XElement Entry(string domain, string[] person) {
			string self = string.Format("{0}/feeds/people/{1}", domain, person[0]);

			return new XElement(Atom + "entry",
				new XElement(Atom + "id", self),
				new XElement(Atom + "updated", person[2]),
				new XElement(Atom + "title", person[1]),
				Link("thumbnail", "image/*", person[3]),
				Link("alternate", "text/html", string.Format("{0}/profile/{1}", domain, person[0])),
				Link("self", "application/atom+xml", self));
		}

		private static XElement Link(string rel, string type, string href) {
			return new XElement(Atom + "link", new XAttribute("rel", rel), new XAttribute("type", type), new XAttribute("href", href));
		}

		#endregion


		#region Private Members

		private static readonly XNamespace Atom = "http://www.w3.org/2005/Atom";
		private readonly HttpListener _listener = new HttpListener();
		private readonly Dictionary<string, string[]> _people = new Dictionary<string, string[]>();

		#endregion

	}

	#endregion
}
