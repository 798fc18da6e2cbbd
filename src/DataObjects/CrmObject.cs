/*
 * Holds one CRM record (its module, optional id, string fields, named lists of related values and
 * nested records) in a serializable shape whose collections start empty.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DorreNex.priroto.rest.DataObjects
{
    [System.Serializable]
    public partial class CrmObject
    {
        public Core.Module Module;
        public int? CrmId { get; set; }
        public string ModuleLower { get { return Module.ToString().ToLower(); } }

        public Dictionary<string, string> Fields;
        public Dictionary<string, List<string>> Relations;
        public List<CrmObject> Included;
        /// <summary>
        /// Creating every collection here lets callers add fields, relations or included records
        /// without null checks.
        /// </summary>
        public CrmObject()
        {
            Fields = new Dictionary<string, string>();
            Relations = new Dictionary<string, List<string>>();
            Included = new List<CrmObject>();
        }
    }
}
