/*
 * Holds the id, title, update time and links shared by Atom feeds and entries. AtomBuilder fills
 * these from parsed XML, and the People types copy them onto friends and persons.
 */
using System;
using System.Collections.Generic;

namespace OpenSocial.Net.Atom {

	#region AtomBase
	
	public class AtomBase {

		#region Public Properties

		public string ID {
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// The setter swaps the whole dictionary. PeopleBuilder assigns an entry's dictionary to a
		/// Friend or Person, so both then share one instance.
		/// </summary>
		public Dictionary<string, Link> Links {
			get { return _links; }
			set { _links = value; }
		}

		public string Title {
			get { return _title; }
			set { _title = value; }
		}

		public DateTime Updated {
			get { return _updated; }
			set { _updated = value; }
		}

		#endregion


		#region Private Members

		private string _id = string.Empty;
		private string _title = string.Empty;
		private DateTime _updated = DateTime.MinValue;
		private Dictionary<string, Link> _links = new Dictionary<string, Link>();

		#endregion

	}
	
	#endregion

}
