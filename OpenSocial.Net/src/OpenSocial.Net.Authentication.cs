using System;
using System.Web;

namespace OpenSocial.Net {
	/// <summary>
	/// Handles authentication.
	/// </summary>
	public class Authentication {

		/// <summary>
		/// Get a URL that can start a proxy authentication process.
		/// </summary>
		/// <param name="nextUrl">The URL that will be redirected to once the user authorizes the example application.</param>
		/// <param name="scope">The location of the data source.</param>
		/// <param name="secure">Whether the token can be secure.</param>
		/// <param name="session">Whether the token will be exchanged for a session token.</param>
		/// <returns>A <see cref="System.Uri"/> to start the authentication.</returns>
		public static Uri GetAuthSubProxyUri(string nextUrl, string scope, bool secure, bool session) {

			// The request takes the flags as 1 or 0.
			int sess = session ? 1 : 0;
			int sec = secure ? 1 : 0;

			const string url = "https://www.google.com/accounts/AuthSubRequest?scope={0}&session={1}&secure={2}&next={3}";
			// The scope and next values are URL-encoded, so an & or ? in them stays in its value.
			string linkUrl = string.Format(url, HttpUtility.UrlEncode(scope), sess, sec, HttpUtility.UrlEncode(nextUrl));

			return new Uri(linkUrl);
		}
	}
}
