using System;

namespace DorreNex.priroto.rest.Core
{
    /// <summary>
    /// Marks a class with the name of the Module member it is stored as, e.g. "Price_Books".
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CrmModule : Attribute
    {
        public string Module;

        public CrmModule(string module)
        {
            Module = module;
        }
    }

    /// <summary>
    /// Marks a property or field with the service's name of the field; "id" marks the record id.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CrmFieldName : Attribute
    {
        public string Name;

        public CrmFieldName(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// Marks a List&lt;string&gt; field that the service holds as one text joined by Convert.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CrmSplitConvert : Attribute
    {
        public string Convert;

        public CrmSplitConvert(string convert)
        {
            Convert = convert;
        }
    }

    /// <summary>
    /// Marks a date field with the time zone whose local time converts to UTC.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CrmDateTimeConvertUTC : Attribute
    {
        public string TimeZoneId;

        public CrmDateTimeConvertUTC(string timeZoneId)
        {
            TimeZoneId = timeZoneId;
        }
    }
}
