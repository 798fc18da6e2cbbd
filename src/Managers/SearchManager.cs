/*
 * Pages through CRM search results with repeated GETs, either handing back each page as it arrives
 * or gathering every page into one list. Both versions run the same loop. They fill Fields from
 * the type info unless all data is wanted, settle the page size, cap the final page by Limit,
 * request the current page number, and parse rows as dynamic CrmObject data or by JSON:API
 * deserialization. Paging ends on a 404, an empty page, a short page, or once Limit is reached.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using DorreNex.priroto.rest.Core;
using DorreNex.priroto.rest.DataObjects;
using DorreNex.priroto.rest.Helper;
using MongoDB.Driver;
using RestSharp;

namespace DorreNex.priroto.rest.Managers
{
    public class SearchManager
    {
        public static IEnumerable<List<T>> SearchFromItemInfoYield<T>(CrmSearch search, CrmObjectInfo itemInfo, FilterDefinition<T> filter) where T : class
        {
            // Relations work only with CrmObject, so any other T with relations fails before a
            // request is made.
            if (typeof(T) != typeof(CrmObject) && search.CrmRelations != null && search.CrmRelations.Count > 0)
            {
                throw new CrmException("Use CrmRelations only with CrmObject");
            }

            int pageNumber = 1;
            int offset = 0;
            // Fields the caller already set are kept, and with GetAllData the field list stays
            // null.
            if (itemInfo != null && search.Fields == null && !search.GetAllData)
            {
                search.Fields = itemInfo.GetCrmFields();
            }
            // The page size in force after DefaultBuffer; offsets and the full-page test use this
            // value.
            search.DefaultBuffer();
            int initBuffer = search.Buffer;
            while (true)
            {
                int buffer = search.Buffer;
                if (search.Limit != null)
                {
                    // Keeps only the records still under the limit; for example Limit 250 and buffer
                    // 100 give pages of 100, 100, then 50.
                    if (buffer > search.Limit - offset)
                    {
                        buffer = (int)search.Limit - offset;
                    }
                }

                search.PageNumber = pageNumber;
                bool first = false;
                var data = new List<T>();
                // A reached Limit gives buffer 0, which skips the request and ends paging.
                if (buffer > 0)
                {
                    var result = RestManager.GetRequest(UrlHelper.CreateSearchUrl(search, itemInfo, filter).ToString());
                    // GetRequest reports not-found as the string "404", which ends paging without
                    // yielding a page.
                    if (result == ((int)HttpStatusCode.NotFound).ToString())
                    {
                        break;
                    }

                    data = typeof(T) == typeof(CrmObject) ? CrmObject.CreateDynamicData<T>(search.Id, search.Module, result, search.RootModule) : JsonHelper.JsonApiDeserialize<List<T>>(result);
                    // Trims a page the server returned larger than asked for down to the remaining
                    // limit.
                    data = data.Take(buffer).ToList();
                    if (data.Count > 0)
                    {
                        first = true;
                    }
                }

                if (first)
                {
                    // Offset counts records on earlier pages as if each was full: after page 2
                    // with buffer 100 it is 200.
                    offset = pageNumber * initBuffer;
                    pageNumber++;
                    yield return data;
                    // Only a full page leads to another request. Because this is an iterator, that
                    // request runs only when the caller asks for the next page.
                    if (data.Count >= initBuffer && data.Count >= search.Buffer)
                    {
                        continue;
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Returns the same records as the yielding version all at once, as a non-generic IList
        /// holding a List&lt;T&gt;.
        /// </summary>
        public static System.Collections.IList SearchFromItemInfo<T>(CrmSearch search, CrmObjectInfo itemInfo, FilterDefinition<T> filter) where T : class
        {
            var allData = new List<T>();
            int pageNumber = 1;
            int offset = 0;
            if (itemInfo != null && search.Fields == null && !search.GetAllData)
            {
                search.Fields = itemInfo.GetCrmFields();
            }
            search.DefaultBuffer();
            int initBuffer = search.Buffer;
            while (true)
            {
                int buffer = search.Buffer;
                if (search.Limit != null)
                {
                    if (buffer > search.Limit - offset)
                    {
                        buffer = (int)search.Limit - offset;
                    }
                }

                search.PageNumber = pageNumber;
                bool first = false;
                var data = new List<T>();
                if (buffer > 0)
                {
                    var result = RestManager.GetRequest(UrlHelper.CreateSearchUrl(search, itemInfo, filter).ToString());
                    if (result == ((int)HttpStatusCode.NotFound).ToString())
                    {
                        break;
                    }

                    data = typeof(T) == typeof(CrmObject) ? CrmObject.CreateDynamicData<T>(search.Id, search.Module, result, search.RootModule) : JsonHelper.JsonApiDeserialize<List<T>>(result);
                    data = data.Take(buffer).ToList();
                    if (data.Count > 0)
                    {
                        first = true;
                    }
                }

                if (!first)
                {
                    break;
                }
                allData.AddRange(data);
                offset = pageNumber * initBuffer;
                pageNumber++;
                // Besides a short page, a page equal to Limit ends the loop: Limit 100 with buffer
                // 100 stops after the first page.
                if (data.Count < initBuffer || data.Count < search.Buffer || data.Count == search.Limit)
                {
                    break;
                }
            }

            return allData;
        }
    }
}
