using System;
using System.IO;
using NUnit.Framework;
using OpenSocial.Net.Stubs;

namespace OpenSocial.Net.Tests
{
    /// <summary>
    /// Starts the stand-in people service at DOMAIN before the tests and stops it after.
    /// </summary>
    [SetUpFixture]
    public class PeopleServiceSetUp
    {
        private PeopleService _service;

        [OneTimeSetUp]
        public void StartService()
        {
            _service = new PeopleService(OpenSocialTests.DOMAIN + "/", Path.Combine(AppContext.BaseDirectory, "people.txt"));
            _service.Start();
        }

        [OneTimeTearDown]
        public void StopService()
        {
            _service.Stop();
        }
    }
}
