/*
 * Reverses the service's encoding through one chain of nested streams, and separately serializes
 * objects to plain, uncompressed JSON.
 */
using System;
using System.IO;
using System.IO.Compression;
using Newtonsoft.Json;

namespace TriMobile.Common
{
    /// <summary>
    /// The web service answers with JSON, gzipped and then base64-encoded.
    /// </summary>
    public static class ZippedJsonHelper
    {
        public static T GetObjectFromZippedString<T>(string zippedString, params JsonConverter[] converters)
        {
            // A null string throws ArgumentNullException, bad base64 throws FormatException, and
            // bytes that are not gzip throw InvalidDataException while reading.
            using (var zipped = new MemoryStream(Convert.FromBase64String(zippedString)))
            using (var gzip = new GZipStream(zipped, CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip))
            {
                return JsonConvert.DeserializeObject<T>(reader.ReadToEnd(), converters);
            }
        }

        public static string GetSerializedString(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
