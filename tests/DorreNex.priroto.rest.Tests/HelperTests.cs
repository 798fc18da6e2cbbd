/*
 * Tests the reflection and URL helpers, none of which need a server. Utility.GetObjectInfo turns
 * an entity's attributes into field and relation info. UrlHelper combines that info with a
 * CrmSearch and a MongoDB filter to build request paths. CrmObject.CreateDynamicData parses a
 * JSON:API list document into untyped records, and CrmSearch.DefaultBuffer picks a page size. Both
 * URL tests take their input from GetObjectInfo(typeof(Account)), so a change in field order or
 * relation nesting shows up in three tests at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorreNex.priroto.rest.Core;
using DorreNex.priroto.rest.DataObjects;
using DorreNex.priroto.rest.Helper;
using MongoDB.Driver;
using Xunit;

namespace DorreNex.priroto.rest.Tests
{
    /// <summary>
    /// This class has no CrmModule attribute, so GetObjectInfo must throw for it.
    /// </summary>
    public class NoModule
    {
    }

    [CrmModule("Accounts")]
    public class UnmarkedList
    {
        /// <summary>
        /// A list property that has CrmFieldName but no CrmRelation, which GetObjectInfo refuses.
        /// </summary>
        [CrmFieldName("ids")] public List<int> Ids { get; set; }
    }

    public class HelperTests
    {
        [Fact]
        public void GetObjectInfoReadsFieldsAndRelationsAndRejectsUnmarkedTypes()
        {
            var info = Utility.GetObjectInfo(typeof(Account));

            Assert.Equal(Module.Accounts, info.Module);
            Assert.Equal("accounts", info.ModuleLower);
            // Only properties with CrmFieldName are listed, in declaration order. Type, Owner and
            // Contacts are left out.
            Assert.Equal(new[] { "id", "name", "tags", "founded", "status", "label" }, info.GetCrmFields());
            Assert.Equal(";", info.Fields.Single(f => f.Name == "Tags").SplitConvert);
            Assert.Equal("UTC", info.Fields.Single(f => f.Name == "Founded").DateTimeConvertUTC);
            Assert.Equal(new[] { "Owner", "Contacts" }, info.Relations.Select(r => r.RelationMethod));
            // Relations nest. The Contacts relation carries Contact as its item type, and its own
            // relations are Contact's Owner (Users) and Files.
            var contacts = info.Relations[1];
            Assert.Equal(typeof(Contact), contacts.ItemType);
            Assert.Equal(new[] { Module.Users, Module.Files }, contacts.Relations.Select(r => r.Module));

            Assert.Contains("CrmModule attribute missing", Assert.Throws<Exception>(() => Utility.GetObjectInfo(typeof(NoModule))).Message);
            Assert.Contains("requires CrmRelation", Assert.Throws<Exception>(() => Utility.GetObjectInfo(typeof(UnmarkedList))).Message);
        }

        [Fact]
        public void CreateRequestUrlIncludesRelationsAndTheirFields()
        {
            var info = Utility.GetObjectInfo(typeof(Account));

            // With an empty id and no info, the path is the bare module name, with no slash and no
            // query.
            Assert.Equal("accounts", UrlHelper.CreateRequestUrl("accounts", ""));
            // include lists relation paths depth-first: owner, contacts, then contacts.owner,
            // contacts.files and contacts.files.owner. A fields entry is added for each related
            // item under its module name, so users appears once for each User reached. The
            // account's own fields are not listed here.
            Assert.Equal("accounts/5?include=owner,contacts,contacts.owner,contacts.files,contacts.files.owner&fields[users]=id,user_name&fields[contacts]=id,last_name"
                + "&fields[users]=id,user_name&fields[files]=id,name&fields[users]=id,user_name",
                UrlHelper.CreateRequestUrl(info.ModuleLower, "5", info));
        }

        [Fact]
        public void CreateSearchUrlAddsIncludeFieldsFilterSortAndPaging()
        {
            var info = Utility.GetObjectInfo(typeof(Account));
            var search = new CrmSearch { Fields = info.GetCrmFields(), Buffer = 50, PageNumber = 3, SortOrder = new CrmSortOrder(new[] { "name" }, SearchOrder.Desc) };
            // The two filters combine with & into one MongoDB document, which is rendered as JSON
            // and URL-encoded after filter=.
            var filter = Builders<Account>.Filter.Eq("name", "Acme") & Builders<Account>.Filter.Gte("size", 5);

            // Unlike the request URL, the search URL starts with "/" and adds fields[accounts] for
            // the root's own fields. Desc puts a minus before the sort field, Buffer 50 becomes
            // page[size] and PageNumber 3 becomes page[number].
            Assert.Equal("/accounts?include=owner,contacts,contacts.owner,contacts.files,contacts.files.owner&fields[accounts]=id,name,tags,founded,status,label"
                + "&fields[owner]=id,user_name&fields[contacts]=id,last_name&fields[users]=id,user_name&fields[files]=id,name&fields[users]=id,user_name&filter=%7B%20%22name%22%20%3A%20%22Acme%22%2C%20%22size%22%20%3A%20%7B%20%22%24gte%22%20%3A%205%20%7D%20%7D&sort=-name&page[size]=50&page[number]=3",
                UrlHelper.CreateSearchUrl(search, info, filter).ToString());

            // With RootModule and Id set, the path is /accounts/5/contacts, and include lists only
            // the given relation. Without info or a filter, no fields and no filter appear.
            var related = new CrmSearch { Module = Module.Contacts, RootModule = Module.Accounts, Id = 5, Buffer = 10, CrmRelations = new List<CrmRelation> { new CrmRelation(ContactsRelations.Owner) } };
            Assert.Equal("/accounts/5/contacts?include=owner&&page[size]=10", UrlHelper.CreateSearchUrl<CrmObject>(related).ToString());

            // With an Id but no RootModule, the id follows the module directly, and Price_Books is
            // written in lower case.
            var single = new CrmSearch { Module = Module.Price_Books, Id = 7, Buffer = 1 };
            Assert.Equal("/price_books/7?&page[size]=1", UrlHelper.CreateSearchUrl<CrmObject>(single).ToString());
        }

        [Fact]
        public void CreateDynamicDataReadsAListDocumentWithRelationshipsAndIncluded()
        {
            // The first record covers each attribute kind and each relationship shape: a list, a
            // single item and null data. The second record has no id, and the included item
            // belongs to another module.
            const string document = @"{""data"":[
                {""type"":""accounts"",""id"":""4"",""attributes"":{""name"":""Acme"",""active"":true,""rate"":1.5,""tags"":[""a"",""b""],""note"":null},
                 ""relationships"":{""contacts"":{""data"":[{""type"":""contacts"",""id"":""8""},{""type"":""contacts"",""id"":""9""}]},""owner"":{""data"":{""type"":""users"",""id"":""2""}},""parent"":{""data"":null}}},
                {""type"":""accounts"",""attributes"":{""name"":""New""}}],
              ""included"":[{""type"":""price_books"",""id"":""8"",""attributes"":{""title"":""Main""}}]}";

            var objects = CrmObject.CreateDynamicData<CrmObject>(0, Module.Accounts, document);

            Assert.Equal(2, objects.Count);
            var first = objects[0];
            Assert.Equal(4, first.CrmId);
            Assert.Equal(Module.Accounts, first.Module);
            // Every attribute becomes a string. true becomes "1", the number 1.5 becomes "1.5", an
            // array is joined with "," and null stays null.
            Assert.Equal(new Dictionary<string, string> { ["name"] = "Acme", ["active"] = "1", ["rate"] = "1.5", ["tags"] = "a,b", ["note"] = null }, first.Fields);
            Assert.Equal(new[] { "8", "9" }, first.Relations["contacts"]);
            Assert.Equal(new[] { "2" }, first.Relations["owner"]);
            // A relationship whose data is null still gets a key, holding an empty list.
            Assert.Empty(first.Relations["parent"]);
            Assert.Equal(Module.Price_Books, first.Included.Single().Module);
            Assert.Equal("Main", first.Included.Single().Fields["title"]);
            // A record without an id reads as CrmId 0.
            Assert.Equal(0, objects[1].CrmId);
        }

        [Fact]
        public void DefaultBufferFollowsTheFieldCountWithAFloorAndKeepsACallersValue()
        {
            var noFields = new CrmSearch();
            noFields.DefaultBuffer();
            // With Fields null, the buffer is 25000.
            Assert.Equal(25000, noFields.Buffer);

            var fewFields = new CrmSearch { Fields = new[] { "a", "b", "c" } };
            fewFields.DefaultBuffer();
            // Three fields give 33333, which is more than the 25000 that no fields get.
            Assert.Equal(33333, fewFields.Buffer);

            var set = new CrmSearch { Buffer = 7, Fields = new[] { "a" } };
            set.DefaultBuffer();
            // A Buffer the caller has already set is kept, even when fields are given.
            Assert.Equal(7, set.Buffer);

            var emptyFields = new CrmSearch { Fields = new string[0] };
            emptyFields.DefaultBuffer();
            // An empty field array gets the same 25000 as null Fields.
            Assert.Equal(25000, emptyFields.Buffer);
        }
    }
}
