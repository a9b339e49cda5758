/*
 * Holds a link's target, media type and relation, each an empty string by default. AtomBuilder
 * fills them from the href, type and rel attributes.
 */
namespace OpenSocial.Net {
	#region Link
	
	public class Link {

		#region Public Properties

		public string Href {
			get { return _href; }
			set { _href = value; }
		}

		public string MimeType {
			get { return _mimeType; }
			set { _mimeType = value; }
		}

		public string Rel {
			get { return _rel; }
			set { _rel = value; }
		}

		#endregion


		#region Private Members

		private string _href = string.Empty;
		private string _mimeType = string.Empty;
		private string _rel = string.Empty;

		#endregion

	}
	
	#endregion
}
