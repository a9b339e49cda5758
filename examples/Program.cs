/*
 * Reads a domain, a numeric user ID and an optional auth token from the command line. It then
 * fetches that person through PeopleProvider, prints their ID, title, update time and thumbnail
 * link, and prints one line for each friend in their friend list.
 */
using System;
using OpenSocial.Net.People;

namespace OpenSocial.Net.Examples {
	#region Program

	/// <summary>
	/// Prints a person and their friends from a people service.
	/// </summary>
	public class Program {

		public static int Main(string[] args) {
			if (args.Length < 2) {
				Console.WriteLine("usage: PeopleExample <domain> <user ID> [auth token]");
				return 1;
			}

			PeopleProvider provider = new PeopleProvider(args[0], args.Length > 2 ? args[2] : string.Empty);
			// ulong.Parse throws on a non-numeric or negative ID, and nothing catches it here, so
			// the program ends with that exception.
			ulong userID = ulong.Parse(args[1]);

			Person person = provider.GetPerson(userID);
			Console.WriteLine("{0}\t{1}\t{2:s}\t{3}", person.ID, person.Title, person.Updated, person.ThumbnailLink?.Href);

			foreach (Friend friend in provider.GetFriendList(userID).Friends) {
				Console.WriteLine("  friend {0}\t{1}\t{2}", friend.UserID, friend.Title, friend.ThumbnailLink?.Href);
			}

			return 0;
		}

	}

	#endregion
}
