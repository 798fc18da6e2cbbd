/*
 * Entity classes that the tests map to CRM modules. CrmModule names the module, CrmFieldName gives
 * each field's wire name, and CrmRelation marks properties that are loaded as related records.
 * Account links to User and to Contact, and Contact links on to User and StoredFile, so reading an
 * Account walks three levels of relations. Each Type property gives the JSON:API type name used
 * when an entity is written.
 */
using System;
using System.Collections.Generic;
using DorreNex.priroto.rest.Core;
using DorreNex.priroto.rest.Helper;
using Newtonsoft.Json;

namespace DorreNex.priroto.rest.Tests
{
    [CrmModule("Accounts")]
    public class Account
    {
        [CrmFieldName("id")] public int? Id { get; set; }
        /// <summary>
        /// Type has no CrmFieldName, so it is never among the requested fields. Its default value
        /// becomes the "type" of the written document.
        /// </summary>
        public string Type { get; set; } = "accounts";
        [CrmFieldName("name")] public string Name { get; set; }
        /// <summary>
        /// The list travels as one string joined with ";" and is split back on reading. For
        /// example, ["a","b"] is written as "a;b".
        /// </summary>
        [CrmFieldName("tags"), CrmSplitConvert(";")] public List<string> Tags { get; set; }
        /// <summary>
        /// InvalidDateTimeConverter turns a zero date such as "0000-00-00 00:00:00" into null when
        /// reading, instead of failing.
        /// </summary>
        [CrmFieldName("founded"), CrmDateTimeConvertUTC("UTC"), JsonConverter(typeof(InvalidDateTimeConverter))]
        public DateTime? Founded { get; set; }
        /// <summary>
        /// A null Status is left out of the written attributes. Label has no such setting, so a
        /// null Label is written as "label":null.
        /// </summary>
        [CrmFieldName("status"), JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string Status { get; set; }
        [CrmFieldName("label")] public string Label { get; set; }
        [CrmRelation(AccountsRelations.Owner)] public User Owner { get; set; }
        [CrmRelation(AccountsRelations.Contacts)] public List<Contact> Contacts { get; set; }
    }

    [CrmModule("Contacts")]
    public class Contact
    {
        [CrmFieldName("id")] public int? Id { get; set; }
        public string Type { get; set; } = "contacts";
        [CrmFieldName("last_name")] public string LastName { get; set; }
        [CrmRelation(ContactsRelations.Owner)] public User Owner { get; set; }
        [CrmRelation(ContactsRelations.Files)] public List<StoredFile> Files { get; set; }
    }

    [CrmModule("Files")]
    public class StoredFile
    {
        [CrmFieldName("id")] public int? Id { get; set; }
        public string Type { get; set; } = "files";
        [CrmFieldName("name")] public string Name { get; set; }
        [CrmRelation(FilesRelations.Owner)] public User Owner { get; set; }
    }

    [CrmModule("Users")]
    public class User
    {
        [CrmFieldName("id")] public int? Id { get; set; }
        public string Type { get; set; } = "users";
        [CrmFieldName("user_name")] public string UserName { get; set; }
    }
}
