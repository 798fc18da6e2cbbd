using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DorreNex.priroto.rest.Core;
using DorreNex.priroto.rest.DataObjects;
using MongoDB.Driver;

namespace DorreNex.priroto.rest.Helper
{
    /// <summary>
    /// Contains methods to create request url(s).
    /// </summary>
    public static class UrlHelper
    {
        /// <summary>
        /// Returns request url to get, patch or create a module/type.
        /// </summary>
        /// <param name="module">Name of module (camelized)</param>
        /// <param name="id">CRM id (can be null for post requests)</param>
        /// <param name="info">Object info with included fields and relations</param>
        /// <returns>String containing relative request url (without base url)</returns>
        public static string CreateRequestUrl(string module, string id, CrmObjectInfo info = null)
        {
            // if id is set use it
            var urlBuilder = new StringBuilder(!string.IsNullOrEmpty(id) ? module + "/" + id : module ?? "");

            // Without relations the url is just "module" or "module/id"; a null module with no id
            // yields an empty string.
            if (info == null || !info.Relations.Any()) return urlBuilder.ToString();

            // build include string
            urlBuilder.Append("?include=" + string.Join(",", info.Relations.Select(item => item.RelationMethod.ToLower()).ToList()));

            // include deeper structures
            IncludeDeeperRelationModules(info, urlBuilder);

            // add fields
            foreach (var item in info.Relations)
            {
                // Each related module gets its own sparse fieldset, e.g.
                // "&fields[contacts]=first_name,last_name"; names are lowercased to match the
                // CRM's field names.
                urlBuilder.Append("&fields[" + item.ModuleLower + "]=" + string.Join(",", item.Fields.Select(item2 => item2.CrmName.ToLower()).ToList()));
                // Fields of nested relations are appended after their parent's, depth first.
                IncludeDeeperRelationFields(urlBuilder, item);
            }

            // return url, but keep fields as is (no replacing)
            return urlBuilder.ToString();
        }

        /// <summary>
        /// Creates the request URL to search (get) a specific module with the defined options.
        /// </summary>
        /// <typeparam name="T">Type of object</typeparam>
        /// <param name="search">CrmSearch object containing the information about which module is looked for</param>
        /// <param name="itemInfo">Object info with - included fields and relations</param>
        /// <param name="filter">MongoDB FilterDefinition with search conditions</param>
        /// <returns>String containing relative request url (without base url)</returns>
        public static StringBuilder CreateSearchUrl<T>(CrmSearch search, CrmObjectInfo itemInfo = null,
            FilterDefinition<T> filter = null)
        {
            // Url starts with "/", unlike CreateRequestUrl which returns it without a leading
            // slash.
            var searchUrl = new StringBuilder();

            // set module
            var module = itemInfo != null ? itemInfo.ModuleLower : search.Module.ToString().ToLower();

            // With both a root module and an id the path becomes "/root/{id}/module", e.g.
            // "/accounts/5/contacts"; the id then belongs to the root, not to the searched module.
            if (search.RootModule.HasValue && search.Id.HasValue)
            {
                // create special url with given id two levels above defined module
                searchUrl.Append($"/{search.RootModule.ToString().ToLower()}/{search.Id}");
            }

            // A null itemInfo means search.Module decides the path segment.
            searchUrl.Append("/" + module);

            // Id without root module addresses a single record: "/module/{id}".
            if (!search.RootModule.HasValue && search.Id.HasValue)
            {
                searchUrl.Append($"/{search.Id}");
            }

            // include fields
            if (itemInfo != null && itemInfo.Relations.Any())
            {
                // Relations are included by RelationMethod, the relationship's name, as in
                // CreateRequestUrl.
                searchUrl.Append("?include=" + string.Join(",", itemInfo.Relations.Select(item => item.RelationMethod.ToLower()).ToList()));

                // Appends dotted paths such as ",parent.child" to the same include list, so this
                // must run directly after the include parameter.
                IncludeDeeperRelationModules(itemInfo, searchUrl);
            }
            else if (search.CrmRelations != null && search.CrmRelations.Any())
            {
                // Relations from the search object are only used when the object info has none.
                searchUrl.Append("?include=" + string.Join(",", search.CrmRelations.Select(i => i.Method.ToLower())));
            }

            // Always adds a separator, so the url ends with "?" or "&" even if no fields follow;
            // fields therefore start without a sign.
            SetSign(searchUrl);

            // add fields from crm object
            if (search.Fields != null && search.Fields.Any())
            {
                // Field names are used as given, without lowercasing.
                searchUrl.Append($"fields[{module}]=" + string.Join(",", search.Fields));
            }

            // add fields from included fields
            if (itemInfo?.Relations != null)
            {
                foreach (var item in itemInfo.Relations)
                {
                    // With GetAllData the fieldset for the relation is skipped so every field is
                    // returned, but nested relations still get theirs.
                    if (!search.GetAllData)
                    {
                        searchUrl.Append("&fields[" + item.RelationMethod.ToLower() + "]=" +
                                         string.Join(",", item.Fields.Select(item2 => item2.CrmName.ToLower()).ToList()));
                    }

                    IncludeDeeperRelationFields(searchUrl, item);
                }
            }

            // Order matters only for readability; each step adds its own separator via SetSign.
            SetSearchConditions(searchUrl, filter);
            SetSortConditions(search, searchUrl);
            // Page size is always added, even without a page number.
            SetPaginationConditions(search, searchUrl);

            return searchUrl;
        }

        /// <summary>
        /// Include deeper structures (recursive) - parent modules and fields.
        /// </summary>
        /// <param name="searchUrl">URL to add information to</param>
        /// <param name="itemrelation">Object info with (included fields)</param>
        private static void IncludeDeeperRelationFields(StringBuilder searchUrl, CrmObjectInfo itemrelation)
        {
            // Depth-first recursion; a relation graph containing a cycle would never end, but
            // GetObjectInfo would already recurse forever on one.
            foreach (var item in itemrelation.Relations)
            {
                searchUrl.Append("&fields[" + item.ModuleLower + "]=" +
                                 string.Join(",", item.Fields.Select(item2 => item2.CrmName.ToLower()).ToList()));

                IncludeDeeperRelationFields(searchUrl, item);
            }
        }

        /// <summary>
        /// Add relations deeper than 2 levels to include structure.
        /// </summary>
        /// <param name="itemInfo">Object info that contains include structure (tree)</param>
        /// <param name="searchUrl">URL to add information to</param>
        private static void IncludeDeeperRelationModules(CrmObjectInfo itemInfo, StringBuilder searchUrl, string path = "")
        {
            // check if deeper relations are available
            if (itemInfo.Relations.Any(i => i.Relations.Any()))
            {
                foreach (var item in itemInfo.Relations)
                {
                    // only process if item has relations
                    if (item.Relations.Count() != 0)
                    {
                        // Each child gets its whole dotted path from the searched record, e.g.
                        // "method.child1,method.child2".
                        searchUrl.Append("," +
                                         string.Join(",", item.Relations.Select(item2 => path + item.RelationMethod.ToLower() + "." + item2.RelationMethod.ToLower()).ToList()));
                    }

                    // recursive
                    IncludeDeeperRelationModules(item, searchUrl, path + item.RelationMethod.ToLower() + ".");
                }
            }
        }

        /// <summary>
        /// Add parameter separator sign ("?" or "&" depending on previously added information).
        /// </summary>
        /// <param name="searchUrl">URL to add information to</param>
        private static void SetSign(StringBuilder searchUrl)
        {
            // Checks the whole url so far for "?"; a "?" inside earlier values would also count.
            searchUrl.Append(!searchUrl.ToString().Contains("?") ? "?" : "&");
        }

        /// <summary>
        /// Add pagination information (page size/number).
        /// </summary>
        /// <param name="search">CrmSearch object containing the information about the sizing</param>
        /// <param name="searchUrl">URL to add information to</param>
        private static void SetPaginationConditions(CrmSearch search, StringBuilder searchUrl)
        {
            // pagination
            SetSign(searchUrl);
            searchUrl.Append($"page[size]={search.Buffer}");
            if (search.PageNumber != null)
            {
                SetSign(searchUrl);
                searchUrl.Append($"page[number]={search.PageNumber}");
            }
        }

        /// <summary>
        /// Add sort information.
        /// </summary>
        /// <param name="search">CrmSearch object containing the information about the sort order</param>
        /// <param name="searchUrl">URL to add information to</param>
        private static void SetSortConditions(CrmSearch search, StringBuilder searchUrl)
        {
            // No sort parameter when SortOrder is null.
            if (search.SortOrder == null) return;

            SetSign(searchUrl);

            searchUrl.Append("sort=");
            // A leading "-" marks descending order, for each field when several are joined.
            if (search.SortOrder.Order == SearchOrder.Desc)
                searchUrl.Append("-");
            // Field is joined with "," so several sort fields become "a,b", or "-a,-b" descending.
            searchUrl.Append(string.Join(search.SortOrder.Order == SearchOrder.Desc ? ",-" : ",", search.SortOrder.Field));
        }

        /// <summary>
        /// Add search (filter) conditions.
        /// </summary>
        /// <typeparam name="T">Type of object</typeparam>
        /// <param name="searchUrl">URL to add information to</param>
        /// <param name="filter">MongoDB FilterDefinition object containing parameters</param>
        private static void SetSearchConditions<T>(StringBuilder searchUrl, FilterDefinition<T> filter)
        {
            // No filter parameter when filter is null.
            if (filter == null) return;

            SetSign(searchUrl);

            searchUrl.Append("filter=");

            // Renders the MongoDB filter to its JSON form using the registered serializer for T.
            var registry = MongoDB.Bson.Serialization.BsonSerializer.SerializerRegistry;
            var serializer = registry.GetSerializer<T>();
            // Unescape turns JSON escape sequences back into plain characters; the result is
            // url encoded, so a value with "&", "#", "+" or a space stays whole.
            var renderedFilter = Regex.Unescape(filter.Render(serializer, registry).ToString());

            searchUrl.Append(System.Uri.EscapeDataString(renderedFilter));
        }
    }
}
