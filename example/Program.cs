/*
 * Drives the library from start to end against one service. It signs in, saves a contact and then
 * an account that links to it, and saves the account again after changing it. It then saves an
 * untyped record, uploads a temporary file to the contact, and searches accounts with a MongoDB
 * filter. It pages the account's contacts together with their included files, and ends by reading
 * a missing record and by deleting the untyped record and reading it again. The contact must be
 * saved first, because its returned Id is what the account, the upload and the printed lines use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DorreNex.priroto.rest.Authenticators;
using DorreNex.priroto.rest.Core;
using DorreNex.priroto.rest.DataObjects;
using DorreNex.priroto.rest.Helper;
using DorreNex.priroto.rest.Managers;
using MongoDB.Driver;
using Newtonsoft.Json;

namespace Example
{
    /// <summary>
    /// A company. Its relations are saved, so it carries its module's name in Type.
    /// </summary>
    [CrmModule("Accounts")]
    public class Company
    {
        [CrmFieldName("id")] public int? Id { get; set; }
        public string Type { get; set; } = "accounts";
        [CrmFieldName("name")] public string Name { get; set; }
        /// <summary>
        /// The list ["IT", "Retail"] is held by the service as the one text "IT;Retail" and is
        /// split on ";" when read back.
        /// </summary>
        [CrmFieldName("industries"), CrmSplitConvert(";")] public List<string> Industries { get; set; }
        /// <summary>
        /// A null Status is left out of the JSON that Newtonsoft writes. On the first save it is
        /// null, so no "status" is sent.
        /// </summary>
        [CrmFieldName("status"), JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string Status { get; set; }
        [CrmFieldName("label")] public string Label { get; set; }
        [CrmRelation(AccountsRelations.Contacts)] public List<Person> Contacts { get; set; }
    }

    [CrmModule("Contacts")]
    public class Person
    {
        [CrmFieldName("id")] public int? Id { get; set; }
        public string Type { get; set; } = "contacts";
        [CrmFieldName("last_name")] public string LastName { get; set; }
    }

    public static class Program
    {
        /// <summary>
        /// Runs each job of the library against the service at the URL given as argument.
        /// </summary>
        public static void Main(string[] args)
        {
            // With no argument the local address is used, and this runs before any request is
            // made.
            RestManager.SetAuthorization(new CrmJwtAuthenticator("admin", "secret"), args.Length > 0 ? args[0] : "http://127.0.0.1:5080");

            // The returned object is kept rather than the one passed in, because only the returned
            // object carries the Id that the lines after it need.
            var person = SaveManager.SaveObject(new Person { LastName = "Lee" }, null);
            Console.WriteLine($"Created contact {person.Id}: {person.LastName}");

            // Contacts holds the person saved above, so the account links to that contact by its
            // Id.
            var company = SaveManager.SaveObject(new Company { Name = "Acme", Industries = new List<string> { "IT", "Retail" }, Contacts = new List<Person> { person } }, "en");
            // Status and Label were never set here, so the values printed are whatever came back
            // in the returned object.
            Console.WriteLine($"Created account {company.Id}: {company.Name}, status {company.Status}, label {company.Label}, contacts {string.Join(", ", company.Contacts.Select(c => c.LastName))}");
            company.Industries.Add("Media");
            // The object now has an Id and three industries, "IT;Retail;Media" as text, and the
            // save answers with the object as the service holds it.
            company = SaveManager.SaveObject(company, null);
            Console.WriteLine($"Updated account {company.Id}: industries {string.Join(", ", company.Industries)}");

            var record = new CrmObject { Module = Module.Contacts };
            record.Fields["last_name"] = "Kim";
            // Single throws unless exactly one record comes back for the one record sent.
            record = SaveManager.SaveCrmObject(new List<CrmObject> { record }, null).Single();
            Console.WriteLine($"Saved record {record.ModuleLower}/{record.CrmId}: {string.Join(", ", record.Fields.Select(f => f.Key + "=" + f.Value))}");

            var path = Path.GetTempFileName();
            // WriteAllText writes UTF-8 without a byte order mark, so this file holds 15 bytes.
            File.WriteAllText(path, "Signed contract");
            var file = SaveManager.UploadFiles(new List<FileUpload> { new FileUpload { Module = Module.Contacts, CrmId = person.Id, Path = path } }).Single();
            // The file is deleted right after the upload returns, so only the service's copy
            // remains.
            File.Delete(path);
            Console.WriteLine($"Uploaded file {file.Data.Id} to contact {person.Id}: {file.Data.Attributes["size"]} bytes");

            var search = new CrmSearch { Limit = 10, SortOrder = new CrmSortOrder(new[] { "name" }, SearchOrder.Asc) };
            // The Company info gives the module and fields to search, and the filter keeps records
            // whose "name" equals "Acme".
            var companies = SearchManager.SearchFromItemInfo(search, Utility.GetObjectInfo(typeof(Company)), Builders<Company>.Filter.Eq("name", "Acme"));
            Console.WriteLine($"Found {companies.Count} account(s) named Acme");

            // Asks for the contacts of this account by its Id, with each contact's files
            // relationship.
            var related = new CrmSearch { Module = Module.Contacts, RootModule = Module.Accounts, Id = company.Id, CrmRelations = new List<CrmRelation> { new CrmRelation(ContactsRelations.Files) } };
            // Each item yielded is one page, a list of contacts, and the inner loop walks through
            // it.
            foreach (var page in SearchManager.SearchFromItemInfoYield<CrmObject>(related, null, null))
            {
                foreach (var contact in page)
                {
                    Console.WriteLine($"Contact {contact.CrmId} of account {company.Id}: {contact.Fields["last_name"]}, files {string.Join(", ", contact.Included.Select(i => i.Fields["name"]))}");
                }
            }

            Console.WriteLine($"Reading contacts/999999 answers {RestManager.GetRequest("contacts/999999")}");
            RestManager.DeleteRequest($"contacts/{record.CrmId}");
            // The record is read again after the delete, so the printed answer shows what reading
            // a removed record gives.
            Console.WriteLine($"Deleted contacts/{record.CrmId}; reading it answers {RestManager.GetRequest($"contacts/{record.CrmId}")}");
        }
    }
}
