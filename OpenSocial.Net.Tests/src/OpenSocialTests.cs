using System;
using System.Collections.Specialized;
using System.Linq;
using NUnit.Framework;
using OpenSocial.Net.Atom;
using OpenSocial.Net.People;
using System.Net;
using System.Web;

namespace OpenSocial.Net.Tests
{
    [TestFixture]
    public class OpenSocialTests
    {
        // The stand-in people service that PeopleServiceSetUp starts on this machine.
        internal const string DOMAIN = "http://localhost:8088";
        private const string AUTH_VALUE = "authValue";
        private const ulong ianUserID = 1UL;

        private const string NEXT_URL = "";
        private const string SCOPE = "";

        [Test]
        public void GetAuthSubProxyUriTest()
        {
            bool secure = false;
            bool session = false;

            string expectedUrl = "https://www.google.com/accounts/AuthSubRequest?scope={0}&session={1}&secure={2}&next={3}";
            // Booleans are rendered as 1 or 0, and the empty SCOPE and NEXT_URL leave their query
            // values blank, so the exact string compare also checks parameter order: scope,
            // session, secure, next.
            expectedUrl = String.Format(expectedUrl, SCOPE, (session) ? 1 : 0, (secure) ? 1 : 0, NEXT_URL);

            Uri url = Authentication.GetAuthSubProxyUri(NEXT_URL, SCOPE, secure, session);

            // Assert.IsNotNull on the string from ToString only fails if the call returned null; a
            // null url would throw before the assert runs.
            Assert.IsNotNull(url.ToString(), "url was null");
            Assert.IsNotEmpty(url.ToString(), "url was empty");
            Assert.AreEqual(expectedUrl, url.ToString(), "auth sub url was not as expected");
        }

        [Test]
        public void GetAuthSubProxyUriEncodesTest()
        {
            string next = "http://localhost/cb?step=2&x=1";
            string scope = "http://localhost/feeds/";

            Uri url = Authentication.GetAuthSubProxyUri(next, scope, false, true);
            NameValueCollection query = HttpUtility.ParseQueryString(url.Query);

            Assert.AreEqual(next, query["next"], "next was not given back whole");
            Assert.AreEqual(scope, query["scope"], "scope was not given back whole");
        }

        [Test]
        public void ConstructorTest()
        {
            //first test, see constructor with no auth value
            ProviderBase p = new ProviderBase(DOMAIN);
            // Argument order is (actual, expected), the reverse of NUnit's convention, so a
            // failure message will show the two values swapped.
            Assert.AreEqual(p.Domain, DOMAIN, "domain was not set in constructor 1");
            // The one-argument constructor must leave AuthToken as an empty string, not null, for
            // this equality to pass.
            Assert.AreEqual(p.AuthToken, "", "auth contained value but expected to be empty in constructor 1");

            //second test, make sure constructor sets auth token
            p = new ProviderBase(DOMAIN, AUTH_VALUE);
            Assert.AreEqual(p.Domain, DOMAIN, "domain was not set in constructor 2");
            Assert.AreEqual(p.AuthToken, AUTH_VALUE, "auth value was not set properly in constructor 2");
        }

        [Test]
        public void AuthTokenTest()
        {
            string expectedInitialValue = "initialValue";
            string expectedSecondValue = "secondValue";

            ProviderBase p = new ProviderBase(DOMAIN, expectedInitialValue);

            // The first value is read before the setter runs, so both the constructor and the
            // setter are checked in one fixture.
            string actualInitialValue = p.AuthToken;

            p.AuthToken = expectedSecondValue;

            string actualSecondValue = p.AuthToken;

            Assert.AreEqual(expectedInitialValue, actualInitialValue, "constructor did not set auth value correctly");
            Assert.AreEqual(expectedSecondValue, actualSecondValue, "property set did not set auth value correctly");
        }

        ///<summary>
        ///Sends a plain request to the stand-in people service.
        ///This test just shows us that we can retrieve
        ///a person entry from it.
        ///</summary>
        [Test]
        public void GetDataTest()
        {
            string url = DOMAIN + "/feeds/people/1";

            // This goes to the stand-in on this machine; the test fails if it does not serve
            // person 1 from its data file.
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);

            // An empty token is passed so GetData runs with no credentials attached.
            ProviderBase p = new ProviderBase(DOMAIN, "");
            string response = p.GetData(request);

            Assert.IsNotEmpty(response, "No data was returned.");
            Assert.IsTrue(response.Contains("<title>Ian Walker</title>"), "Person 1's title expected but not found.");
            Console.WriteLine(response);
        }

        ///<summary>
        ///Sends a request with an opensocial url, first without
        ///and then with an authentication token
        ///</summary>
        [Test]
        public void GetOpenSocialDataTest()
        {
            //no auth token at all
            ProviderBase p = new ProviderBase(DOMAIN, "");
            string url = DOMAIN + "/feeds/people/1";

            // This only checks that the call returns the entry's text, not its format.
            string response = p.GetOpenSocialData(url);

            Assert.IsNotEmpty(response, "No data was returned.");
            Assert.IsTrue(response.Contains("<title>Ian Walker</title>"), "Person 1's title expected but not found.");
            Console.WriteLine(response);

            //with auth token
            p = new ProviderBase(DOMAIN, "authToken");
            url = DOMAIN + "/feeds/people/1";

            response = p.GetOpenSocialData(url);

            Assert.IsNotEmpty(response, "No data was returned.");
            Assert.IsTrue(response.Contains("<title>Ian Walker</title>"), "Person 1's title expected but not found.");
            Console.WriteLine(response);
        }

        ///<summary>
        ///Sends a request with an opensocial url which returns
        ///a person and then parses the response body.
        ///</summary>
        [Test]
        public void GetPersonTest()
        {
            ulong userId = ianUserID;

            PeopleProvider p = new PeopleProvider(DOMAIN, "");
            Console.WriteLine(string.Format("provider domain: {0}",p.Domain));
            // This depends on the DOMAIN stand-in returning a profile for user ID 1.
            Person person = p.GetPerson(userId);

            Assert.IsNotNull(person, "person is null");
            Assert.IsFalse(string.IsNullOrEmpty(person.ID), "ID is null or empty");
            Assert.IsFalse(string.IsNullOrEmpty(person.Title), "Title is null or empty");
            // Updated must be parsed to a value after DateTime.MinValue, so an unset default date
            // fails the test.
            Assert.IsTrue(person.Updated > DateTime.MinValue, "Date is not set");
        }

        ///<summary>
        ///Fetches the friend list of a person with two friends
        ///from the stand-in and checks it against its data file.
        ///</summary>
        [Test]
        public void GetFriendListTest()
        {
            PeopleProvider p = new PeopleProvider(DOMAIN);
            FriendList list = p.GetFriendList(ianUserID);

            Assert.AreEqual(2, list.Friends.Count, "friend count");
            Assert.AreEqual(2UL, list.Friends[0].UserID, "first friend's user ID");
            Assert.AreEqual("Anna Hart", list.Friends[0].Title, "first friend's title");
            Assert.AreEqual(3UL, list.Friends[1].UserID, "second friend's user ID");
            Assert.AreEqual("Tom Reed", list.Friends[1].Title, "second friend's title");
            Assert.IsNotNull(list.Friends[1].ThumbnailLink, "thumbnail link is null");
            Assert.AreEqual("http://localhost/thumbnails/3.jpg", list.Friends[1].ThumbnailLink.Href, "thumbnail href");
        }

        ///<summary>
        ///Atom parsing rules, checked on Atom text written here.
        ///</summary>
        [Test]
        public void AtomRulesTest()
        {
            AtomBuilder builder = new AtomBuilder();
            AtomEntry entry = builder.BuildAtomEntry("<entry xmlns='http://www.w3.org/2005/Atom'><id>x</id><link rel='self' href='a'/><link href='b'/></entry>");

            // A link with no rel is keyed by its position among the links.
            Assert.AreEqual("b", entry.Links["2"].Href, "link without rel not keyed by position");
            // No updated element leaves the default.
            Assert.AreEqual(DateTime.MinValue, entry.Updated, "updated was set without an updated element");

            // Escaped text reads back decoded, and a second link with a taken rel is kept by position.
            entry = builder.BuildAtomEntry("<entry xmlns='http://www.w3.org/2005/Atom'><title>A &amp; B &lt;C&gt;</title><link rel='alternate' href='a'/><link rel='alternate' href='b'/></entry>");
            Assert.AreEqual("A & B <C>", entry.Title, "title not decoded");
            Assert.AreEqual("a", entry.Links["alternate"].Href, "first alternate link");
            Assert.AreEqual("b", entry.Links["2"].Href, "second alternate link");

            // A root that is not atom:feed gives no entries.
            AtomFeed feed = builder.BuildAtomFeed("<entry xmlns='http://www.w3.org/2005/Atom'><id>x</id><title>t</title></entry>");
            Assert.IsEmpty(feed.Entries, "entries found under a root that is not atom:feed");
        }

        ///<summary>
        ///Build a person from sample xml
        ///</summary>
        [Test]
        public void BuildPersonTest()
        {
            //Get sample xml text
            string text = "<entry xmlns='http://www.w3.org/2005/Atom' xmlns:georss='http://www.georss.org/georss' xmlns:gd='http://schemas.google.com/g/2005'><id>http://sandbox.orkut.com:80/feeds/people/14358878523263729569</id><updated>2007-10-28T14:01:29.948-07:00</updated><title>Elizabeth Bennet</title><link rel='thumbnail' type='image/*' href='http://img1.orkut.com/images/small/1193601584/115566312.jpg'/><link rel='alternate' type='text/html' href='http://orkut.com/Profile.aspx?uid=17583631990196664929'/><link rel='self' type='application/atom+xml' href='http://sandbox.orkut.com:80/feeds/people/14358878523263729569'/><georss:where><gml:Point xmlns:gml='http://www.opengis.net/gml'><gml:pos>51.668674 -0.066235</gml:pos></gml:Point></georss:where><gd:extendedProperty name='lang' value='en-US'/><gd:postalAddress/></entry>";

            PeopleBuilder builder = new PeopleBuilder();
            // The sample entry carries id, updated and title, which the three assertions below
            // check; the links, location and extended properties are not asserted.
            Person person = builder.BuildPerson(text);

            Assert.IsNotNull(person, "person is null");
            Assert.IsFalse(string.IsNullOrEmpty(person.ID), "ID is null or empty");
            Assert.IsFalse(string.IsNullOrEmpty(person.Title), "Title is null or empty");
            Assert.IsTrue(person.Updated > DateTime.MinValue, "Date is not set");
            
        }
    }
}
