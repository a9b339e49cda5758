/*
 * Represents an Atom feed as AtomBase fields plus a list of entries. Callers fill the list in
 * place because Entries has no setter.
 */
using System.Collections.Generic;
using System.Xml.XPath;

namespace OpenSocial.Net.Atom {
	#region AtomFeed
	
	public class AtomFeed : AtomBase {

		#region Public Properties

		public List<AtomEntry> Entries {
			get { return _entries; }
		}

		#endregion


		#region Private Members

		private List<AtomEntry> _entries = new List<AtomEntry>();

		#endregion
	}

	#endregion

}
