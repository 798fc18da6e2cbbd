using System.Linq;
using System.Reflection;

namespace DorreNex.priroto.rest.DataObjects
{
    /// <summary>
    /// What Utility.GetObjectInfo reads from a typed entity: its module, fields and relations.
    /// </summary>
    public class CrmObjectInfo
    {
        public System.Type ItemType;
        public string RelationMethod;
        public Core.Module Module;
        public string ModuleTypeName;
        public string ModuleLower { get { return Module.ToString().ToLower(); } }
        public CrmFieldInfo[] Fields;
        public CrmObjectInfo[] Relations;

        /// <summary>
        /// The service's names of the fields, the list a search asks for.
        /// </summary>
        public string[] GetCrmFields()
        {
            return Fields.Select(item => item.CrmName).ToArray();
        }
    }

    /// <summary>
    /// One field of a typed entity: its member name and the service's name for it.
    /// </summary>
    public class CrmFieldInfo
    {
        public string Name;
        public string CrmName;
        public MemberTypes MemberType;
        public string SplitConvert;
        public string DateTimeConvertUTC;
    }
}
