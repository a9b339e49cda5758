using OpenSocial.Net.Atom;

namespace OpenSocial.Net.People {
	#region Person

	/// <summary>
	/// Represents a person's information in OpenSocial.
	/// </summary>
	public class Person : AtomEntry {

		#region Public Properties

		/// <summary>
		/// This holds a link to the user's thumbnail.
		/// </summary>
		public Link ThumbnailLink {
			get {
				// Same lazy caching as Friend.ThumbnailLink. Once set, the cached value ignores
				// later changes to Links.
				if (_thumbnailLink == null && Links.ContainsKey("thumbnail")) {
					_thumbnailLink = Links["thumbnail"];
				}

				return _thumbnailLink;
			}
		}

		#endregion


		#region Private Members

		private Link _thumbnailLink = null;

		#endregion

	}
	#endregion

}
