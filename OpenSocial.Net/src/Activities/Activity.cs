/*
 * Holds the id, last update time, category, title, and self and edit links of an activity as plain
 * settable properties with non-null defaults.
 */
using System;

namespace OpenSocial.Net.Activities {
	internal class Activity {
		#region Public Properties

		public string ID {
			get { return _id; }
			set { _id = value; }
		}

		public DateTime Updated {
			get { return _updated; }
			set { _updated = value; }
		}

		public string Category {
			get { return _category; }
			set { _category = value; }
		}

		public string Title {
			get { return _title; }
			set { _title = value; }
		}

		public Link SelfLink {
			get { return _selfLink; }
			set { _selfLink = value; }
		}

		public Link EditLink {
			get { return _editLink; }
			set { _editLink = value; }
		}
		#endregion


		#region Private Members
		private string _id = string.Empty;
		/// <summary>
		/// Updated stays at DateTime.MinValue until a caller assigns it.
		/// </summary>
		private DateTime _updated = DateTime.MinValue;
		private string _category = string.Empty;
		private string _title = string.Empty;
		/// <summary>
		/// Each instance gets its own empty Link objects, so SelfLink and EditLink are non-null
		/// until a caller assigns null.
		/// </summary>
		private Link _selfLink = new Link();
		private Link _editLink = new Link();
		#endregion
	}
}
