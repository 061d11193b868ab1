/*
 * Wraps System.Text.Json deserialization so that errors are logged and the type's default value is
 * returned instead of an exception. One overload uses reflection-based metadata; the other takes
 * source-generated type info.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using Zaltaria.NLogger;

namespace CommonLib.Helpers
{
    public class JsonHelper
    {
        public JsonHelper()
        {
        }

        public static T? SafeDeserialize<T>(string json)
        {
            try
            {
                // Null json also ends up in the catch, because the serializer throws
                // ArgumentNullException for it.
                return JsonSerializer.Deserialize<T>(json);
            }
            catch (Exception ex)
            {
                NLogger.Error("JSON deserialization error!", ex, nameof(JsonHelper));
                return default;
            }
        }

        public static T? SafeDeserialize<T>(string json, JsonTypeInfo<T> jsonTypeInfo)
        {
            try
            {
                return JsonSerializer.Deserialize(json, jsonTypeInfo);
            }
            catch (Exception ex)
            {
                NLogger.Error("JSON deserialization error!", ex, nameof(JsonHelper));
                return default;
            }
        }
    }
}
