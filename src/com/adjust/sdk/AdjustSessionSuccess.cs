/*
 * Holds a successful Adjust session's fields and converts its JSON response between string and
 * dictionary through the Json helper.
 */
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public class AdjustSessionSuccess
    {
        public string Adid { get; set; }
        public string Message { get; set; }
        public string Timestamp { get; set; }
        public Dictionary<string, object> JsonResponse { get; set; }

        public void BuildJsonResponseFromString(string jsonResponseString)
        {
            // Any parsed result that isn't a Dictionary<string, object> becomes null through the
            // as cast.
            this.JsonResponse = Json.Deserialize(jsonResponseString) as Dictionary<string, object>;
        }

        public string GetJsonResponse()
        {
            return this.JsonResponse == null ? null : Json.Serialize(this.JsonResponse);
        }
    }
}
