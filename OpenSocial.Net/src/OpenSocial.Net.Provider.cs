/*
 * Base for providers that fetch OpenSocial data over HTTP. GetOpenSocialData builds a request for
 * a URL and adds a GoogleLogin Authorization header when a token is present. It then hands the
 * request to GetData, which reads the whole response body as UTF-8 text and closes the response.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace OpenSocial.Net {
	#region ProviderBase
	
	public class ProviderBase {

		#region Constructor

		protected internal ProviderBase(string domain) {
			_domain = domain;
		}

		protected internal ProviderBase(string domain, string authToken) {
			_authToken = authToken;
			_domain = domain;
		}

		#endregion


		#region Protected Members

		protected string _authToken = string.Empty;
		/// <summary>
		/// Fixed at construction. PeopleProvider places it at the start of each feed URL, before
		/// the /feeds path.
		/// </summary>
		protected readonly string _domain = string.Empty;

		protected internal string GetData(HttpWebRequest req) {
			HttpWebResponse res = null;

			try {
				res = (HttpWebResponse)req.GetResponse();

				Stream stream = res.GetResponseStream();
				Encoding enc = Encoding.GetEncoding("utf-8");
				StreamReader reader = new StreamReader(stream, enc);
				char[] buf = new char[256];
				StringBuilder sb = new StringBuilder();
				int len;

				// Reads in 256-character chunks until Read returns 0 at the end of the stream.
				while ((len = reader.Read(buf, 0, buf.Length)) > 0) {
					sb.Append(new string(buf, 0, len));
				}

				return sb.ToString();
			} finally {
				if (res != null) {
					res.Close();
				}
			}
		}

		protected internal string GetOpenSocialData(string url) {
			return GetOpenSocialData(url, _authToken);
		}

		protected internal string GetOpenSocialData(string url, string authToken) {

			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

			// A null or empty token sends the request with no Authorization header.
			if (!string.IsNullOrEmpty(authToken)) {
				string authVal = string.Format("GoogleLogin auth={0}", authToken);
				req.Headers.Add("Authorization", authVal);
			}

			return GetData(req);
		}

		#endregion


		#region Public Properties

		public string AuthToken {
			get { return _authToken; }
			set { _authToken = value; }
		}

		public string Domain {
			get { return _domain; }
		}

		#endregion

	}

	#endregion
}
