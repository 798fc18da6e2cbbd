using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DorreNex.priroto.rest.Core;
using DorreNex.priroto.rest.DataObjects;
using Newtonsoft.Json.Linq;
using Module = DorreNex.priroto.rest.Core.Module;

namespace DorreNex.priroto.rest.Helper
{
    /// <summary>
    /// Useful tools and methods for other functions.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Returns crm object information out of Attributes to use in crm rest api module (contains fields, datetime information,...).
        /// </summary>
        /// <param name="type">type to parse for attributes</param>
        /// <param name="relationMethod">name of relation method</param>
        /// <returns>CRM object information in format ObjectNode</returns>
        public static CrmObjectInfo GetObjectInfo(Type type, string relationMethod = "")
        {
            // Recursion ends at the CrmObject base type; a relation typed as CrmObject adds a null
            // entry to Relations.
            if (type == typeof(CrmObject))
            {
                // at the end of each recursion the base type is returned (stop condition)
                return null;
            }

            var returnInfo = new CrmObjectInfo
            {
                ItemType = type,
                RelationMethod = relationMethod
            };

            // Every type passed in, including each relation target, must carry CrmModule,
            // otherwise an exception is thrown.
            var crmModule = GetAttribute<CrmModule>(type.GetCustomAttributes(true));

            if (crmModule != null)
            {
                // Enum.Parse throws if the attribute's module text is not a Module member; the
                // match is case-sensitive.
                returnInfo.Module = (Module)Enum.Parse(typeof(Module), crmModule.Module);
                returnInfo.ModuleTypeName = type.Name;
            }
            else
            {
                throw new Exception(type.Name + ": CrmModule attribute missing");
            }

            var fields = new List<CrmFieldInfo>();
            var relations = new List<CrmObjectInfo>();

            // get members of type
            foreach (var item in type.GetMembers())
            {
                // Only public fields and properties are considered, since GetMembers without flags
                // returns public members.
                Type memberType;

                // select only properties or fields
                switch (item.MemberType)
                {
                    case MemberTypes.Field:
                        memberType = ((FieldInfo)item).FieldType;
                        break;
                    case MemberTypes.Property:
                        memberType = ((PropertyInfo)item).PropertyType;
                        break;
                    default:
                        continue;
                }

                var attributes = item.GetCustomAttributes(true);

                // get crm relation attributes
                var crmRelation = GetAttribute<CrmRelation>(attributes);

                // get crm field names attributes
                var crmFieldName = GetAttribute<CrmFieldName>(attributes);

                // A member may carry both CrmRelation and CrmFieldName; a single-object relation
                // then also falls through to field handling below.
                if (crmRelation != null)
                {
                    // type is relation -> go into depth
                    if (memberType.GetInterfaces().Any(item2 =>
                        item2 == typeof(IList) || item2 == typeof(object)))
                    {
                        // is array list
                        var genericTypeParameters =
                            memberType.GetGenericArguments();

                        // Generic lists with one type argument become a relation to the element
                        // type and are never treated as fields.
                        if (genericTypeParameters.Length == 1)
                        {
                            // add attribute with empty field info
                            relations.Add(GetObjectInfo(genericTypeParameters[0], crmRelation.Method));
                            // Skips field handling, so a list relation can't also be a field.
                            continue;
                        }
                    }
                    else
                    {
                        // is single object
                        relations.Add(GetObjectInfo(memberType, crmRelation.Method));
                    }
                }

                // ignore ids (types) and items without field name attributes
                if (crmFieldName == null) continue;

                var crmName = crmFieldName.Name;

                // Unwraps Nullable<T> so "int?" is handled like "Int32".
                if (memberType.Name == "Nullable`1")
                {
                    // get actual type
                    memberType = memberType.GetGenericArguments()[0];
                }

                // get crm utc conversion settings
                var crmConvertUtc = GetAttribute<CrmDateTimeConvertUTC>(attributes);

                // get attributes with field names
                switch (memberType.Name)
                {
                    // supported simple types
                    case "Boolean":
                    // These names must match the cases in ConvertToString, or conversion fails
                    // later with "Missing type".
                    case "Int16":
                    case "Int32":
                    case "Int64":
                    case "Single":
                    case "Double":
                    case "Decimal":
                    case "String":
                    case "DateTime":
                    {
                        var field = new CrmFieldInfo
                        {
                            Name = item.Name,
                            CrmName = crmName,
                            MemberType = item.MemberType,
                            SplitConvert = null
                        };

                        // add UTC time conversion settings if available
                        if (crmConvertUtc != null)
                        {
                            // Stores the time zone id for later UTC conversion of this field.
                            field.DateTimeConvertUTC = crmConvertUtc.TimeZoneId;
                        }

                        fields.Add(field);

                        break;
                    }

                    // If type is not listed above it may be a relation
                    default:
                    {
                        // Non-simple field types must be lists; only a list of string is accepted
                        // as a field.
                        if (memberType.GetInterfaces().Any(item2 =>
                            item2 == typeof(IList)))
                        {
                            // is array list
                            var genericTypeParameters =
                                memberType.GetGenericArguments();

                            // check if deepest value is allowed simple type
                            if (genericTypeParameters.Length == 1 &&
                                genericTypeParameters[0] == typeof(string))
                            {
                                // get list split convert setting
                                var crmSplitConvert = GetAttribute<CrmSplitConvert>(attributes);

                                // create splittable type
                                var field = new CrmFieldInfo
                                {
                                    Name = item.Name,
                                    CrmName = crmName,
                                    MemberType = item.MemberType,
                                    SplitConvert = crmSplitConvert?.Convert
                                };

                                // SplitConvert is null without CrmSplitConvert, and
                                // ConvertToString then joins the list with ",".
                                fields.Add(field);
                            }
                            else
                            {
                                // Lists of other element types must be marked as relations
                                // instead.
                                throw new Exception("List<> requires CrmRelation attribute: " + item.Name);
                            }
                        }
                        else
                        {
                            throw new Exception("Invalid type: " + item.Name);
                        }

                        break;
                    }
                }
            }

            // Arrays are assigned once after all members are read.
            returnInfo.Fields = fields.ToArray();
            returnInfo.Relations = relations.ToArray();

            return returnInfo;
        }

        /// <summary>
        /// Convert object value to string.
        /// </summary>
        /// <param name="value">object</param>
        /// <param name="type">object type</param>
        /// <param name="fieldInfo">field information (additional conversion)</param>
        /// <returns>string representing object</returns>
        public static string ConvertToString(object value, Type type, CrmFieldInfo fieldInfo)
        {
            // Null values yield null, not an empty string.
            if (value == null)
                return null;

            // Nullable<T> arrives with its inner type name, so the switch below sees e.g.
            // "DateTime".
            if (type.Name == "Nullable`1")
            {
                // get actual type
                type = type.GetGenericArguments()[0];
            }

            switch (type.Name)
            {
                    case "Boolean":
                    // Booleans are sent as "0"/"1".
                    return (bool) value == false ? "0" : "1";
                case "Single":
                    // Invariant culture keeps "." as decimal separator, e.g. 1.5 stays "1.5" on a
                    // German system.
                    return ((float) value).ToString(CultureInfo.InvariantCulture);
                case "Double":
                    return ((double) value).ToString(CultureInfo.InvariantCulture);
                case "Decimal":
                    return ((decimal) value).ToString(CultureInfo.InvariantCulture);
                case "Int16":
                case "Int32":
                case "Int64":
                    return value.ToString();
                case "String":
                    return (string) value;
                case "DateTime":
                    // 24-hour format without time zone, e.g. "2000-01-31 13:05:00".
                    return ((DateTime) value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                case "List`1":
                case "JArray":
                {
                    // Requires fieldInfo; a null fieldInfo throws here.
                    if (type == typeof(List<string>))
                    {
                            var list = (List<string>) value;

                            // Joined with the configured separator, e.g. ["a","b"] with ";" gives
                            // "a;b"; without one, "," as for JArray values.
                            return string.Join(fieldInfo.SplitConvert ?? ",", list);
                        }

                    if (type == typeof(JArray))
                    {
                            var list = ((JArray) value).ToObject<List<string>>();

                            // JArray values always use "," as separator, regardless of field
                            // settings.
                            return string.Join(",", list);
                        }
                        
                    // Other list element types are rejected.
                    throw new NotImplementedException("Current list type is not supported");
                }
                default:
                    throw new NotImplementedException( "Missing type: " + type.Name);
            }
        }

        /// <summary>
        /// Filter Attribute by type and return first result.
        /// </summary>
        /// <typeparam name="T">Attribute type to filter for</typeparam>
        /// <param name="attributes">attribute array</param>
        /// <returns>Attribute instance (or null)</returns>
        private static T GetAttribute<T>(object[] attributes) where T : class
        {
            // Returns the first match only; null if none is present.
            return (T) attributes.FirstOrDefault(attribute => attribute is T);
        }
    }
}
