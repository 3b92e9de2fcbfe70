// Stands in for the MiniJSON serializer that ships with the AnyThinkAds (TopOn) Unity plug-in
// (AnyThinkAds.ThirdParty.MiniJSON.Json): writes dictionaries, lists, strings, numbers, bools
// and null as JSON, through System.Text.Json.
using System.Text.Encodings.Web;
using System.Text.Json;

namespace AnyThinkAds.ThirdParty.MiniJSON
{
    public static class Json
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string Serialize(object obj)
        {
            return JsonSerializer.Serialize(obj, Options);
        }
    }
}
