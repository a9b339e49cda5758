/*
 * Parses Atom XML text into AtomEntry and AtomFeed objects with XPath queries that use the atom
 * prefix. The string overloads load the text into an XmlDocument, map atom to the Atom namespace,
 * and pass a navigator to the navigator overloads. BuildAtomFeed reads the feed-level id, title
 * and updated time, then calls BuildAtomEntry once per atom:entry element. Elements that are
 * absent leave the object's defaults unchanged.
 */
using System;
using System.Xml;
using System.Xml.XPath;

namespace OpenSocial.Net.Atom {
	#region AtomBuilder
	
	public class AtomBuilder {

		#region AtomXPathNavigatorDelegate

		/// <summary>
		/// Signatures for the local lookup helpers that the build methods define as anonymous
		/// methods over their navigator.
		/// </summary>
		private delegate XPathNavigator AtomXPathNavigatorDelegate(string nodeName, XmlNamespaceManager ns);

		#endregion

		#region AtomXPathNodeIteratorDelegate

		private delegate XPathNodeIterator AtomXPathNodeIteratorDelegate(string nodeName, XmlNamespaceManager ns);

		#endregion


		#region Public Methods

		public AtomEntry BuildAtomEntry(string atom) {
			XmlDocument doc = GetXmlDoc(atom);
			XmlNamespaceManager nsMan = GetNamespaceManager(doc);
			XPathNavigator nav = doc.CreateNavigator();

			return BuildAtomEntry(nav, nsMan);
		}

		public AtomEntry BuildAtomEntry(XPathNavigator nav, XmlNamespaceManager ns) {
			AtomEntry entry = new AtomEntry();
			// Tries the absolute path first, which matches when the entry is the document root. It
			// then tries the path relative to nav, which matches when nav sits on an entry element
			// inside a feed.
			AtomXPathNavigatorDelegate selectNode = delegate(string nodeName, XmlNamespaceManager nsMan) {
				string xpath = string.Format("/atom:entry/atom:{0}", nodeName);
				string xpathNoPre = string.Format("atom:{0}", nodeName);

				return nav.SelectSingleNode(xpath, nsMan) ?? nav.SelectSingleNode(xpathNoPre, nsMan);
			};

			AtomXPathNodeIteratorDelegate selectNodes = delegate(string nodeName, XmlNamespaceManager nsMan) {
				string xpath = string.Format("/atom:entry/atom:{0}", nodeName);
				string xpathNoPre = string.Format("atom:{0}", nodeName);

				// Compiled expressions need SetContext to resolve the atom prefix when they are
				// passed to Select.
				XPathExpression exp1 = nav.Compile(xpath);
				XPathExpression exp2 = nav.Compile(xpathNoPre);
				exp1.SetContext(nsMan);
				exp2.SetContext(nsMan);

				XPathNodeIterator iter = nav.Select(exp1);

				// Same fallback as selectNode: an empty result from the absolute path switches to
				// the relative one.
				if (iter.Count == 0) {
					iter = nav.Select(exp2);
				}

				return iter;
			};


			XPathNavigator navTemp = selectNode("id", ns);

			if (navTemp != null) {
				entry.ID = navTemp.Value;
			}

			navTemp = selectNode("summary", ns);

			if (navTemp != null) {
				entry.Summary = navTemp.Value;
			}

			navTemp = selectNode("title", ns);

			if (navTemp != null) {
				entry.Title = navTemp.Value;
			}

			navTemp = selectNode("updated", ns);

			if (navTemp != null) {
				// DateTime.Parse throws FormatException on text it cannot read as a date, and the
				// exception passes to the caller.
				entry.Updated = DateTime.Parse(navTemp.InnerXml);
			}

			XPathNodeIterator link = selectNodes("link", ns);

			while (link.MoveNext()) {
				Link li = new Link();
				li.Href = link.Current.GetAttribute("href", "");
				li.MimeType = link.Current.GetAttribute("type", "");
				li.Rel = link.Current.GetAttribute("rel", "");
				// Links are keyed by rel, or by position when rel is absent or an earlier link
				// already holds it.
				string key = string.IsNullOrEmpty(li.Rel) || entry.Links.ContainsKey(li.Rel) ? link.CurrentPosition.ToString() : li.Rel;
				// For example, two links with rel alternate at positions 1 and 2 are stored under
				// alternate and 2.
				entry.Links.Add(key, li);
			}

			return entry;
		}

		public AtomFeed BuildAtomFeed(string atom) {
			XmlDocument doc = GetXmlDoc(atom);
			XmlNamespaceManager nsMan = GetNamespaceManager(doc);
			XPathNavigator nav = doc.CreateNavigator();

			return BuildAtomFeed(nav, nsMan);
		}

		public AtomFeed BuildAtomFeed(XPathNavigator nav, XmlNamespaceManager ns) {
			AtomFeed feed = new AtomFeed();
			AtomXPathNavigatorDelegate selectNode = delegate(string nodeName, XmlNamespaceManager nsMan) {
				string xpath = string.Format("/atom:feed/atom:{0}", nodeName);
				// Only the absolute path under the root feed element is tried, so the feed must be
				// the document root.
				return nav.SelectSingleNode(xpath, ns);
			};

			XPathNavigator temp = selectNode("id", ns);

			if (temp != null) {
				feed.ID = temp.Value;
			}

			temp = selectNode("title", ns);

			if (temp != null) {
				feed.Title = temp.Value;
			}

			temp = selectNode("updated", ns);

			if (temp != null) {
				feed.Updated = DateTime.Parse(temp.InnerXml);
			}

			// Each match is passed as iter.Current. BuildAtomEntry's absolute lookups then miss,
			// and its relative fallback reads that entry's own children.
			XPathNodeIterator iter = nav.Select("/atom:feed/atom:entry", ns);

			while (iter.MoveNext()) {
				AtomEntry entry = BuildAtomEntry(iter.Current, ns);

				if (entry != null) {
					feed.Entries.Add(entry);
				}
			}

			return feed;
		}
		#endregion

		#region Protected Methods

		protected XmlNamespaceManager GetNamespaceManager(XmlDocument doc) {
			XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
			// Every query here uses the atom prefix. Elements in the Atom namespace match whatever
			// prefix the document itself uses.
			ns.AddNamespace("atom", "http://www.w3.org/2005/Atom");


			return ns;
		}

		protected XmlDocument GetXmlDoc(string xml) {
			XmlDocument doc = new XmlDocument();
			// With no resolver, loading does not fetch external resources such as a referenced
			// DTD.
			doc.XmlResolver = null;
			doc.PreserveWhitespace = false;
			// Trim removes leading whitespace, which LoadXml rejects before an XML declaration.
			// Malformed text throws XmlException.
			doc.LoadXml(xml.Trim());
			return doc;
		}

		#endregion
	}
	#endregion
}
