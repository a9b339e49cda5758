/*
 * Adds an Atom entry's summary text to the AtomBase fields, defaulting to an empty string.
 */
namespace OpenSocial.Net.Atom {
	#region AtomEntry
	
	public class AtomEntry : AtomBase {
		#region Public Properties

		public string Summary {
			get { return _summary; }
			set { _summary = value; }
		}

		#endregion


		#region Private Members

		private string _summary = string.Empty;

		#endregion

	}
	
	#endregion

}
