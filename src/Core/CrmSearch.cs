using System;
using System.Collections.Generic;
using RestSharp;
using RestSharp.Authenticators;

namespace DorreNex.priroto.rest.Core
{
    /// <summary>
    /// Pairs the fields to sort on with one direction, which applies to all of them.
    /// </summary>
    public class CrmSortOrder
    {
        /// <summary>
        /// An array, so a single sort can name several fields. It is stored as given, and null or
        /// empty is not checked here.
        /// </summary>
        public string[] Field;
        public SearchOrder Order;

        public CrmSortOrder(string[] field, SearchOrder order)
        {
            Field = field;
            Order = order;
        }
    }

    /// <summary>
    /// Settings for one search against a module. Nullable members mean "not set", so only the
    /// values a caller sets take effect.
    /// </summary>
    public class CrmSearch
    {
        public Module Module;
        public string[] Fields;
        public CrmSortOrder SortOrder;
        /// <summary>
        /// Zero means "not set". DefaultBuffer replaces only zero.
        /// </summary>
        public int Buffer;
        public int? Limit;
        public int? Id;
        public Module? RootModule;
        public int? PageNumber;
        public bool GetAllData;
        /// <summary>
        /// Related record sets to request with the results. Null and empty are both possible, since
        /// nothing here creates the list.
        /// </summary>
        public List<CrmRelation> CrmRelations; 


        /// <summary>
        /// Fills in Buffer from the number of requested fields, but only while it is still zero. A
        /// value the caller has set, including a negative one, is kept.
        /// </summary>
        public void DefaultBuffer()
        {
            // check if user hasnt modified the defualt buffer
            if (this.Buffer != 0)
            {
                return;
            }

            // Integer division, with 1000 when there are no fields. For 3 fields, 100000 / 3 gives
            // 33333. With Fields null or empty, 1000 is used, and the floor below raises it to
            // 25000.
            int buffer = this.Fields?.Length > 0 ? 100000 / this.Fields.Length : 1000;
            // Sets a floor of 25000. More than 4 fields always ends at 25000, for example 100000 /
            // 10 gives 10000, which is raised.
            if (buffer < 25000)
            {
                buffer = 25000;
            }

            this.Buffer = buffer;
        }

    }
}
