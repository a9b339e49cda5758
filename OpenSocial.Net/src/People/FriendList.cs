/*
 * Carries a friends feed's id, title and update time, plus the Friend objects that PeopleBuilder
 * builds from the feed's entries.
 */
using System.Collections.Generic;
using OpenSocial.Net.Atom;

namespace OpenSocial.Net.People {
	#region FriendList

	public class FriendList : AtomBase {

		#region Properties

		public List<Friend> Friends {
			get { return _friends; }
			set { _friends = value; }
		}

		#endregion


		#region Private Members

		private List<Friend> _friends = new List<Friend>();

		#endregion

	}

	#endregion

}
