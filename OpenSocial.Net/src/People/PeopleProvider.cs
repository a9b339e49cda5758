using System;
using System.Diagnostics;
using System.Web;
using System.Xml.XPath;
using OpenSocial.Net.Atom;
using OpenSocial.Net;

namespace OpenSocial.Net.People {
	#region PeopleProvider

	/// <summary>
	/// Fetches people feeds under the provider domain and turns them into Friend and Person
	/// objects.
	/// </summary>
	public class PeopleProvider : ProviderBase {

		#region Constructors

		public PeopleProvider(string domain) : base(domain) {
		}

		public PeopleProvider(string domain, string authToken) : base(domain, authToken) {
		}

		#endregion


		/// <summary>
		/// Gets a friend list for a given OpenSocial userID.
		/// </summary>
		/// <param name="userID">The OpenSocial user ID to retrieve the user for.</param>
		/// <returns><see cref="FriendList" /> object</returns>
		public FriendList GetFriendList(UInt64 userID) {
			string atom = GetFriendAtomFeed(userID);
			PeopleBuilder build = new PeopleBuilder();
			return build.BuildFriendList(atom);
		}


		protected string GetFriendAtomFeed(UInt64 userID) {

			string url= string.Format("{0}/feeds/people/{1}/friends", Domain, userID);
			Trace.WriteLine(url, "GetFriendAtomFeed");
			// Uses the current AuthToken, so a token set after construction also applies.
			return GetOpenSocialData(url, AuthToken);
		}

		/// <summary>
		/// Gets a person object for a given user ID.
		/// </summary>
		/// <param name="userID">The user ID to retrieve the person for.</param>
		/// <returns><see cref="Person" /></returns>
		public Person GetPerson(UInt64 userID) {
			string atom = GetPersonAtomFeed(userID);
			PeopleBuilder build = new PeopleBuilder();
			return build.BuildPerson(atom);
		}

		protected string GetPersonAtomFeed(UInt64 userID) {

			string url = string.Format("{0}/feeds/people/{1}", Domain, userID);
			Trace.WriteLine(url, "GetPersonAtomFeed");
			return GetOpenSocialData(url, AuthToken);
		}

	}

	#endregion

}
