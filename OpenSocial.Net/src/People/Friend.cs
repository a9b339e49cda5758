/*
 * Extends an Atom entry with a numeric user id and a thumbnail link. PeopleBuilder sets UserID
 * from the last segment of the entry id.
 */
using System;
using OpenSocial.Net.Atom;

namespace OpenSocial.Net.People {
	#region Friend
	
	public class Friend : AtomEntry {

		#region Public Properties

		public UInt64 UserID {
			get { return _userID; }
			set { _userID = value; }
		}

		/// <summary>
		/// This holds a link to the user's thumbnail.
		/// </summary>
		public Link ThumbnailLink {
			get {
				// Looked up lazily and then cached, so later changes to Links do not update it. It
				// stays null while Links has no thumbnail key.
				if (_thumbnailLink == null && Links.ContainsKey("thumbnail")) {
					_thumbnailLink = Links["thumbnail"];
				}

				return _thumbnailLink;
			}
		}

		#endregion


		#region Private Members

		private UInt64 _userID = 0;
		private Link _thumbnailLink = null;

		#endregion

	}
	
	#endregion

}
