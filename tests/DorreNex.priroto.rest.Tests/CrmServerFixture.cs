/*
 * Starts a CRM server inside the test process and shares its address with every test in the
 * "CrmServer" collection. xUnit creates one fixture for the collection, builds it before the first
 * test that joins and disposes it after the last. Parallel runs are off for the whole assembly, so
 * tests that call the static RestManager.SetAuthorization cannot switch each other's sign-in
 * mid-run.
 */
using System;
using System.Linq;
using DorreNex.priroto.rest.Authenticators;
using DorreNex.priroto.rest.Managers;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorreNex.priroto.rest.Tests
{
    /// <summary>
    /// The stand-in CRM server, started in this process on a free port of 127.0.0.1.
    /// </summary>
    public class CrmServerFixture : IDisposable
    {
        private readonly WebApplication server;
        public readonly string Url;

        public CrmServerFixture()
        {
            server = CrmServer.Program.Build(new string[0]);
            // Port 0 lets the operating system choose a free port. Once the server has started,
            // Urls holds the address it actually bound, and Url copies that address.
            server.Urls.Add("http://127.0.0.1:0");
            // Blocks until the server listens, so the first test can send requests right away.
            server.StartAsync().Wait();
            Url = server.Urls.First();
        }

        public void SignIn()
        {
            RestManager.SetAuthorization(new CrmJwtAuthenticator("admin", "secret"), Url);
        }

        public void Dispose()
        {
            server.StopAsync().Wait();
        }
    }

    [CollectionDefinition("CrmServer")]
    public class CrmServerCollection : ICollectionFixture<CrmServerFixture>
    {
    }
}
