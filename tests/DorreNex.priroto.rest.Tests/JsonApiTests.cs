/*
 * Round-trips entities through JsonHelper's JSON:API serializer. An Account with nested relations
 * is written out; then an "included" array is added, and reading the document back fills the
 * relations from it. A list document is read into List<Account>, and TypeConverter is tested
 * together with CustomResolver on its own. Attribute names come from CrmFieldName, "type" from the
 * Type property or the converter's map, and "id" from Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorreNex.priroto.rest.Core;
using DorreNex.priroto.rest.Helper;
using JsonApiSerializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DorreNex.priroto.rest.Tests
{
    /// <summary>
    /// Person has no Type property, so its JSON:API type has to come from TypeConverter's name map.
    /// </summary>
    [CrmModule("Contacts")]
    public class Person
    {
        [CrmFieldName("id")] public int? Id { get; set; }
        [CrmFieldName("last_name")] public string LastName { get; set; }
    }

    public class JsonApiTests
    {
        [Fact]
        public void AnEntityIsWrittenAsADocumentAndReadBackWithItsIncludedRelations()
        {
            var account = new Account
            {
                Id = 4, Name = "Acme", Tags = new List<string> { "a", "b" }, Founded = new DateTime(2020, 1, 2),
                Owner = new User { Id = 2 }, Contacts = new List<Contact> { new Contact { Id = 8 } },
            };

            var written = JsonHelper.JsonApiSerialize(account);

            Assert.StartsWith("{\"data\":{", written);
            // DeepEquals ignores key order, while the StartsWith above checks that data comes
            // first. The id is written as the string "4", the tags are joined with ";" and the
            // date has no zone. Status is missing because it is null.
            Assert.True(JToken.DeepEquals(JObject.Parse(@"{""data"":{""type"":""accounts"",""id"":""4"",
                ""attributes"":{""name"":""Acme"",""tags"":""a;b"",""founded"":""2020-01-02T00:00:00"",""label"":null},
                ""relationships"":{""owner"":{""data"":{""type"":""users"",""id"":""2""}},""contacts"":{""data"":[{""type"":""contacts"",""id"":""8""}]}}}}"),
                JObject.Parse(written)), written);
            // A null Id is still written, as "id":null.
            Assert.Contains("\"id\":null", JsonHelper.JsonApiSerialize(new User()));
            Assert.Contains("\"contacts\":{\"data\":[]}", JsonHelper.JsonApiSerialize(new Account { Contacts = new List<Contact>() }));
            // A null list is written as data null, while an empty list is written as data [].
            Assert.Contains("\"contacts\":{\"data\":null}", JsonHelper.JsonApiSerialize(new Account()));

            var document = JObject.Parse(written);
            // Relations are matched to included items by type and id. The included contact points
            // to user 2, so it resolves to the same included user, and the nested owner gets a
            // user name as well.
            document["included"] = JArray.Parse(@"[
                {""type"":""users"",""id"":""2"",""attributes"":{""user_name"":""ann""}},
                {""type"":""contacts"",""id"":""8"",""attributes"":{""last_name"":""Lee""},""relationships"":{""owner"":{""data"":{""type"":""users"",""id"":""2""}}}}]");
            var read = JsonHelper.JsonApiDeserialize<Account>(document.ToString());

            Assert.Equal(4, read.Id);
            Assert.Equal(new[] { "a", "b" }, read.Tags);
            Assert.Equal(new DateTime(2020, 1, 2), read.Founded);
            Assert.Equal("ann", read.Owner.UserName);
            Assert.Equal("Lee", read.Contacts.Single().LastName);
            Assert.Equal("ann", read.Contacts.Single().Owner.UserName);
        }

        [Fact]
        public void AListDocumentIsReadIntoAListAndAZeroYearDateIsNull()
        {
            // The first record holds a zero date and an owner that does not appear in any included
            // array. The second record has no name and no relationships.
            const string document = @"{""data"":[
                {""type"":""accounts"",""id"":""1"",""attributes"":{""name"":""One"",""founded"":""0000-00-00 00:00:00""},""relationships"":{""owner"":{""data"":{""type"":""users"",""id"":""3""}}}},
                {""type"":""accounts"",""id"":""2"",""attributes"":{""founded"":""2021-05-06 07:08:09""}}]}";

            var read = JsonHelper.JsonApiDeserialize<List<Account>>(document);

            Assert.Equal(new int?[] { 1, 2 }, read.Select(a => a.Id));
            Assert.Null(read[0].Founded);
            // A relation that is not found among included items still yields an object, but only
            // its Id is set.
            Assert.Equal(3, read[0].Owner.Id);
            Assert.Null(read[0].Owner.UserName);
            Assert.Equal(new DateTime(2021, 5, 6, 7, 8, 9), read[1].Founded);
            Assert.Null(read[1].Name);
            Assert.Equal("accounts", read[1].Type);
        }

        [Fact]
        public void TypeConverterRenamesTheClassNameOfAnEntityWithoutATypeProperty()
        {
            var settings = new JsonApiSerializerSettings { ContractResolver = new CustomResolver() };
            settings.Converters.Add(new TypeConverter(new Dictionary<string, string> { ["Person"] = "contacts" }));

            var written = JsonConvert.SerializeObject(new Person { LastName = "Lee" }, settings);

            // "type" comes from the map, a null Id is written as null, and the attribute is named
            // by CrmFieldName.
            Assert.Equal("{\"data\":{\"type\":\"contacts\",\"id\":null,\"attributes\":{\"last_name\":\"Lee\"}}}", written);
        }
    }
}
