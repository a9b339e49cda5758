/*
 * Turns Atom text into people objects by running AtomBuilder and copying the parsed fields across.
 * BuildFriendList maps each feed entry to a Friend, and BuildPerson maps a single entry to a
 * Person.
 */
using System;
using System.Xml.XPath;
using OpenSocial.Net.Atom;

namespace OpenSocial.Net.People {
	#region PeopleBuilder
	
	public class PeopleBuilder {

		/// <summary>
		/// Reused across calls, so repeated BuildPerson calls on one builder return the same Person
		/// with its fields overwritten.
		/// </summary>
		private Person _person = null;

		#region Public Methods

		public FriendList BuildFriendList(string atom) {
			AtomBuilder build = new AtomBuilder();
			AtomFeed feed = build.BuildAtomFeed(atom);
			FriendList fl = new FriendList();
			fl.ID = feed.ID;
			fl.Title = feed.Title;
			fl.Updated = feed.Updated;

			foreach (AtomEntry entry in feed.Entries) {
				Friend p = new Friend();
				p.ID = entry.ID;
				p.Links = entry.Links;
				p.Summary = entry.Summary;
				p.Title = entry.Title;
				p.Updated = entry.Updated;
				// For example, an id ending in /people/12345 gives UserID 12345. ulong.Parse
				// throws if the last segment is empty or not all digits.
				p.UserID = ulong.Parse(entry.ID.Substring(entry.ID.LastIndexOf('/') + 1));

				fl.Friends.Add(p);
			}

			return fl;
		}

		public Person BuildPerson(string atom) {
			return ParsePersonFromAtom(atom);
		}

		#endregion


		#region Protected Methods
		
		protected Person ParsePersonFromAtom(string atom) {
			AtomBuilder build = new AtomBuilder();
			AtomEntry entry = build.BuildAtomEntry(atom);

			if (entry != null) {
				// The Person is created only on the first call and then updated in place.
				if (_person == null) {
					_person = new Person();
				}

				_person.ID = entry.ID;
				_person.Links = entry.Links;
				_person.Summary = entry.Summary;
				_person.Title = entry.Title;
				_person.Updated = entry.Updated;
			}
			else {
				_person = null;
			}

			return _person;
		}

		#endregion

	}

	#endregion

}
