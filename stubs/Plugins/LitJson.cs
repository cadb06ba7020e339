// Stand-in for LitJson: JsonMapper's reading and writing handed on to System.Text.Json (public fields included, enums as numbers).
using System.Text.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        /// <summary>
        /// Like LitJson: public fields and properties, case-sensitive names, enums as numbers;
        /// the reader also takes comments and trailing commas.
        /// </summary>
        static JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
        };

        public static T ToObject<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, Options);
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), Options);
        }
    }
}
