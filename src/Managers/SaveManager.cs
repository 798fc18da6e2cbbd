/*
 * Saves CRM entities through RestManager, using PATCH for records that have an id and POST for new
 * ones. Typed entities are serialized by their attribute mapping and read back into the same type.
 * CrmObject lists are wrapped as JSON:API data objects built from their field dictionaries and
 * rebuilt from each response. Before any save, the formula language is blanked for modules outside
 * a fixed list, so formulas run only for listed modules. Uploads post each file to its record's
 * files path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DorreNex.priroto.rest.DataObjects;
using DorreNex.priroto.rest.Helper;
using RestSharp;
using DorreNex.priroto.rest.Core;
using Module = DorreNex.priroto.rest.Core.Module;

namespace DorreNex.priroto.rest.Managers
{
    public class SaveManager
    {
        public static T SaveObject<T>(T entity, string runFormulaLanguage) where T : class
        {
            var info = Utility.GetObjectInfo(entity.GetType());
            // The id is read from the property mapped to the CRM field "id"; null means there is
            // no such mapping, no such property, or no value.
            var id = GetId(entity, info);
            runFormulaLanguage = SanitizeFormulaLanguage(info.Module, runFormulaLanguage);
            string response;
            // Any non-null id, including 0, selects PATCH.
            if (id != null)
            {
                response = RestRequest(JsonHelper.JsonApiSerialize(entity, info), Method.PATCH, info.ModuleLower, runFormulaLanguage, id.ToString(), info);
            }
            else
            {
                response = RestRequest(JsonHelper.JsonApiSerialize(entity, info), Method.POST, info.ModuleLower, runFormulaLanguage, "", info);
            }
            return JsonHelper.JsonApiDeserialize<T>(response);
        }

        public static List<T> SaveCrmObject<T>(List<T> entitiesList, string runFormulaLanguage) where T : class
        {
            var response = new List<T>();
            // The as-cast gives a usable list only when the argument really is a List<CrmObject>.
            foreach (var item in entitiesList as List<CrmObject>)
            {
                // An empty string form of CrmId leaves Id null, and the same test below selects
                // POST.
                var crmObject = new CrmObjectJson { Data = new Data { Type = item.ModuleLower, Id = string.IsNullOrEmpty(item.CrmId.ToString()) ? null : item.CrmId.ToString(), Attributes = item.Fields } };
                // Each item's language is worked out from the caller's, so one unlisted module
                // blanks it for that item alone.
                var formulaLanguage = SanitizeFormulaLanguage(item.Module, runFormulaLanguage);
                var serialized = JsonHelper.JsonApiSerialize(crmObject);
                if (!string.IsNullOrEmpty(item.CrmId.ToString()))
                {
                    var result = RestRequest(serialized, Method.PATCH, item.ModuleLower, formulaLanguage, item.CrmId.ToString());
                    response.AddRange(CrmObject.CreateDynamicData<T>(item.CrmId, item.Module, result));
                }
                else
                {
                    var result = RestRequest(serialized, Method.POST, item.ModuleLower, formulaLanguage);
                    // A newly created object takes the id from the response; 0 only where the
                    // response has none.
                    response.AddRange(CrmObject.CreateDynamicData<T>(0, item.Module, result));
                }

            }
            return response;
        }

        private static List<Module> validModulesForFormulas = new List<Module>() { Module.Accounts, Module.Organizations,
            Module.Activities, Module.Campaigns, Module.Contacts, Module.Contract2s, Module.Faqs, Module.Invoices, Module.Leads,
            Module.Payments, Module.Potentials, Module.Price_Books, Module.Products, Module.Projects, Module.Purchase_Orders, Module.Quotes,
            Module.Receipts, Module.Spaces, Module.Tickets, Module.Vendors,
            Module.Files, Module.Mass_Mailings, Module.Relations };

        /// <summary>
        /// Blank input is returned as is. Otherwise the language is kept only for listed modules
        /// and becomes "", which PostPatchRequest treats as no formulas.
        /// </summary>
        private static string SanitizeFormulaLanguage(Module moduleForFormulas, string runFormulaLanguage)
        {
            if (string.IsNullOrWhiteSpace(runFormulaLanguage))
            {
                return runFormulaLanguage;
            }

            if (validModulesForFormulas.Contains(moduleForFormulas))
            {
                return runFormulaLanguage;
            }

            return "";
        }

        /// <summary>
        /// Every save goes through PostPatchRequest, using the URL UrlHelper builds from module, id
        /// and the optional type info.
        /// </summary>
        private static string RestRequest(string serialized, Method method, string module, string runFormulaLanguage, string id = "", CrmObjectInfo info = null)
        {
            return RestManager.PostPatchRequest(UrlHelper.CreateRequestUrl(module, id, info), method, serialized, runFormulaLanguage);
        }

        private static object GetId<T>(T entity, CrmObjectInfo info) where T : class
        {
            // Matches the CRM name "id" exactly, then reads the CLR property of that mapped name
            // by reflection.
            var crmFieldInfo = info.Fields.FirstOrDefault(i => i.CrmName == "id");
            if (crmFieldInfo == null)
            {
                return null;
            }
            var keyName = crmFieldInfo.Name;
            var prop = entity.GetType().GetProperty(keyName);
            if (prop == null)
            {
                return null;
            }

            return prop.GetValue(entity);
        }

        public static List<FileUploadResponse> UploadFiles(List<FileUpload> entitiesList)
        {
            var response = new List<FileUploadResponse>();
            foreach (var item in entitiesList)
            {
                // One request per item in list order; the first failure throws and skips the
                // remaining uploads.
                var url = UrlHelper.CreateRequestUrl(item.ModuleLower, item.CrmId.ToString()) + "/files";
                response.Add(RestManager.FileUploadRequest(url, item.Path));
            }
            return response;
        }
    }
}
