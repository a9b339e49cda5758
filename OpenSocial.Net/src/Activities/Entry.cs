/*
 * Declares an internal Entry type that has no members.
 */
namespace OpenSocial.Net.Activities {
	internal class Entry {
	}
}
