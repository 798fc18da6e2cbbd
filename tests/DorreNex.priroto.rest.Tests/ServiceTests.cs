/*
 * Runs the REST, save and search managers against the in-process CRM server from CrmServerFixture.
 * Sign-in is static RestManager state, so each test first calls SetAuthorization, either directly
 * or through server.SignIn. Records a test creates stay on the server for later tests, so searches
 * filter on values that only their own test writes. A save returns the record with values the
 * server set, such as ids and formula results, so tests check those on the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorreNex.priroto.rest.Authenticators;
using DorreNex.priroto.rest.Core;
using DorreNex.priroto.rest.DataObjects;
using DorreNex.priroto.rest.Helper;
using DorreNex.priroto.rest.Managers;
using MongoDB.Driver;
using Xunit;

namespace DorreNex.priroto.rest.Tests
{
    [Collection("CrmServer")]
    public class ServiceTests
    {
        /// <summary>
        /// This is the same fixture instance, and so the same server, for every test in the
        /// collection.
        /// </summary>
        private readonly CrmServerFixture server;

        public ServiceTests(CrmServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void JwtSignInOpensTheServiceAndAWrongPasswordFails()
        {
            RestManager.SetAuthorization(new CrmJwtAuthenticator("admin", "secret"), server.Url);
            Assert.StartsWith("{\"data\":[", RestManager.GetRequest("accounts"));

            RestManager.SetAuthorization(new CrmJwtAuthenticator("admin", "wrong"), server.Url);
            // SetAuthorization does not fail on a wrong password. The failure only shows on the
            // next request, as a CrmException with the message "Unauthorized".
            Assert.Equal("Unauthorized", Assert.Throws<CrmException>(() => RestManager.GetRequest("accounts")).Message);
        }

        [Fact]
        public void OAuth2SignInOpensTheService()
        {
            RestManager.SetAuthorization(new CrmOauth2Authenticator("admin", "secret"), server.Url);
            Assert.StartsWith("{\"data\":[", RestManager.GetRequest("accounts"));
        }

        [Fact]
        public void TheApiKeyIsRefused()
        {
            RestManager.SetAuthorization(new CrmApikeyAuthenticator("key"), server.Url);
            // SetAuthorization accepts the API key authenticator, but the request then throws
            // NotSupportedException.
            Assert.Throws<NotSupportedException>(() => RestManager.GetRequest("accounts"));
        }

        [Fact]
        public void SaveObjectCreatesAndUpdatesWithItsRelationIncluded()
        {
            server.SignIn();
            // The contact and the owner are saved first, so they have ids that the account's
            // relationships can refer to.
            var contact = SaveManager.SaveObject(new Contact { LastName = "Lee" }, null);
            var owner = SaveManager.SaveObject(new User { UserName = "ann" }, null);

            var created = SaveManager.SaveObject(new Account { Name = "Relation", Tags = new List<string> { "a", "b" }, Owner = owner, Contacts = new List<Contact> { contact } }, null);
            created.Name = "Relation 2";
            // Saving an object that already has an Id updates that record instead of creating a
            // new one, which is why both results share an id.
            var updated = SaveManager.SaveObject(created, null);

            Assert.NotNull(contact.Id);
            Assert.Equal(created.Id, updated.Id);
            Assert.Equal("Relation 2", updated.Name);
            Assert.Equal(new[] { "a", "b" }, updated.Tags);
            Assert.Equal("Lee", updated.Contacts.Single().LastName);
            Assert.Equal("ann", updated.Owner.UserName);
        }

        [Fact]
        public void SaveObjectWithALanguageRunsTheFieldFormulas()
        {
            server.SignIn();
            // With the language "en", the server fills Status with "new" and Label with the name
            // followed by " (new)".
            var created = SaveManager.SaveObject(new Account { Name = "Formula" }, "en");

            Assert.Equal("new", created.Status);
            Assert.Equal("Formula (new)", created.Label);
        }
    
        [Fact]
        public void SaveCrmObjectCreatesAndUpdatesRecordsWithEachOnesFormulas()
        {
            server.SignIn();
            var user = new CrmObject { Module = Module.Users };
            user.Fields["user_name"] = "jdoe";
            var record = new CrmObject { Module = Module.Accounts };
            record.Fields["name"] = "Kaldera Oy";

            // Records of different modules can be saved in one call. The results keep the input
            // order, so [1] is the account.
            var created = SaveManager.SaveCrmObject(new List<CrmObject> { user, record }, "en")[1];
            created.Fields["phone"] = "555";
            // An update with a null language keeps the status set at creation and stores the newly
            // added phone field.
            var updated = SaveManager.SaveCrmObject(new List<CrmObject> { created }, null).Single();

            Assert.True(created.CrmId > 0);
            Assert.Equal("Kaldera Oy (new)", created.Fields["label"]);
            Assert.Equal(created.CrmId, updated.CrmId);
            Assert.Equal("new", updated.Fields["status"]);
            Assert.Equal("555", updated.Fields["phone"]);
        }

        [Fact]
        public void UploadFilesAddsAFileToTheRecord()
        {
            server.SignIn();
            var account = SaveManager.SaveObject(new Account { Name = "Upload" }, null);
            var path = System.IO.Path.GetTempFileName();
            // GetTempFileName creates an empty file, and writing "hello" makes it 5 bytes long,
            // which is the size the server reports.
            System.IO.File.WriteAllText(path, "hello");

            var uploaded = SaveManager.UploadFiles(new List<FileUpload> { new FileUpload { Module = Module.Accounts, CrmId = account.Id, Path = path } }).Single();

            Assert.Equal("files", uploaded.Data.Type);
            Assert.Equal("5", uploaded.Data.Attributes["size"]);
            // Reading the account back shows the file's id among its relationships.
            Assert.Contains("\"id\":\"" + uploaded.Data.Id + "\"", RestManager.GetRequest("accounts/" + account.Id));
        }

        [Fact]
        public void DeleteRequestRemovesTheRecordAndGetRequestThenAnswers404()
        {
            server.SignIn();
            var account = SaveManager.SaveObject(new Account { Name = "Delete" }, null);

            RestManager.DeleteRequest("accounts/" + account.Id);

            // A deleted record and a non-numeric id both come back as the string "404" rather than
            // as an exception.
            Assert.Equal("404", RestManager.GetRequest("accounts/" + account.Id));
            Assert.Equal("404", RestManager.GetRequest("accounts/" + account.Id + "x"));
        }

        [Fact]
        public void ATypedSearchPagesThroughFilteredSortedRecordsUpToTheLimit()
        {
            server.SignIn();
            // All six records share one status. "Other" sorts before "Page", so the Gte filter on
            // name leaves it out.
            foreach (var name in new[] { "Page b", "Page e", "Page a", "Page d", "Page c", "Other" })
            {
                SaveManager.SaveObject(new Account { Name = name, Status = "paged & sorted" }, null);
            }
            // Buffer 2 fetches pages of two, and Limit 3 stops after three records. Every match
            // has the same status, so the order is name descending: e, d, c, b, a, of which the
            // first three are kept.
            var search = new CrmSearch { Buffer = 2, Limit = 3, SortOrder = new CrmSortOrder(new[] { "status", "name" }, SearchOrder.Desc) };
            var filter = Builders<Account>.Filter.Eq("status", "paged & sorted") & Builders<Account>.Filter.Gte("name", "Page");

            var found = SearchManager.SearchFromItemInfo(search, Utility.GetObjectInfo(typeof(Account)), filter).Cast<Account>();

            Assert.Equal(new[] { "Page e", "Page d", "Page c" }, found.Select(a => a.Name));
        }

        [Fact]
        public void ADynamicSearchReadsTheRecordsRelatedToARootWithTheirRelations()
        {
            server.SignIn();
            var contacts = new[] { "Root 1", "Root 2" }.Select(name => SaveManager.SaveObject(new Contact { LastName = name }, null)).ToList();
            var account = SaveManager.SaveObject(new Account { Name = "Root", Contacts = contacts }, null);
            var path = System.IO.Path.GetTempFileName();
            // The empty temp file is attached to the first contact only.
            SaveManager.UploadFiles(new List<FileUpload> { new FileUpload { Module = Module.Contacts, CrmId = contacts[0].Id, Path = path } });
            // Limit 1 keeps only the first related contact, and CrmRelations asks for its files to
            // be included.
            var search = new CrmSearch { Module = Module.Contacts, RootModule = Module.Accounts, Id = account.Id, Limit = 1, CrmRelations = new List<CrmRelation> { new CrmRelation(ContactsRelations.Files) } };

            // The yielding search returns one list per page. Info and filter are null because
            // CrmObject records are untyped.
            var pages = SearchManager.SearchFromItemInfoYield<CrmObject>(search, null, null).ToList();

            var found = pages.Single();
            Assert.Equal("Root 1", found.Single().Fields["last_name"]);
            Assert.Equal(contacts[0].Id, found[0].CrmId);
            Assert.Equal(Module.Files, found[0].Included.Single().Module);
            // Relations["files"] holds ids as strings, matching the CrmId of the included file.
            Assert.Equal(new[] { found[0].Included.Single().CrmId.ToString() }, found[0].Relations["files"]);
        }

        [Fact]
        public void OtherServiceErrorsReachTheCallerAsCrmExceptionOrUnknownException()
        {
            server.SignIn();
            var search = new CrmSearch { Module = Module.Accounts };
            var filter = Builders<CrmObject>.Filter.Exists("name");

            // The server rejects a filter that uses $exists, and the rejection reaches the caller
            // as a CrmException whose message names the operator.
            Assert.Contains("$exists", Assert.Throws<CrmException>(() => SearchManager.SearchFromItemInfo(search, null, filter)).Message);
            // Updating an id that does not exist throws an UnknownException that wraps the
            // server's CrmException and names the id.
            var missing = Assert.Throws<UnknownException>(() => SaveManager.SaveObject(new Account { Id = 999999, Name = "Missing" }, null));
            Assert.Contains("999999", missing.Message);
            Assert.IsType<CrmException>(missing.InnerException);
        }
}
}
