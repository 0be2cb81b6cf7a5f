/*
 * JSON extension methods over Newtonsoft.Json: serializing any value, and deserializing while
 * turning JSON errors into the type's default value.
 */
using Newtonsoft.Json;

namespace V5ESB.Utilities
{
    public static class AppHelper
    {
        public static string JsonSerializer<T>(this T value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// 反序列化json，内容无效时返回默认值
        /// </summary>
        public static T JsonDeserialize<T>(this string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (JsonException)
            {
                // Only JsonException is caught, e.g. invalid text read as int gives 0 and as a
                // class gives null.
                return default(T);
            }
        }

        public static string ToJson(this object value)
        {
            // Calls the generic serializer with T as object, so the value's runtime type is what
            // gets written.
            return JsonSerializer(value);
        }
    }
}
