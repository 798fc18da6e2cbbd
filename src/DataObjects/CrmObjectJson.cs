using System.Collections.Generic;

namespace DorreNex.priroto.rest.DataObjects
{
    /// <summary>
    /// A JSON:API document of one resource, written as plain JSON for CrmObject records.
    /// </summary>
    public class CrmObjectJson
    {
        public Data Data;
    }

    public class Data
    {
        public string Type;
        public string Id;
        public Dictionary<string, string> Attributes;
    }

    /// <summary>
    /// The service's answer to an uploaded file: the file record's document.
    /// </summary>
    public class FileUploadResponse : CrmObjectJson
    {
    }

    /// <summary>
    /// A file at Path to upload to the record CrmId of Module.
    /// </summary>
    public class FileUpload : CrmObject
    {
        public string Path;
    }

    /// <summary>
    /// The service's error body: {"errors":[{"status":"404","detail":"..."}]}.
    /// </summary>
    public class ApiErrors
    {
        public List<ApiError> Errors;
    }

    public class ApiError
    {
        public string Status;
        public string Detail;
    }
}
