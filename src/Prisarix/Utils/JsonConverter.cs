/*
 * Serializes data-contract objects to JSON text with DataContractJsonSerializer and reads them
 * back, using an in-memory stream in both directions. Guard rejects a null object or a null or
 * empty string before any work starts.
 */
using System.IO;
using System.Runtime.Serialization.Json;

namespace Prisarix.Utils
{
    public static class JsonConverter
    {
        public static string ObjectToString<T>(T convertedObject) where T : class
        {
            Guard.ThrowIf.Argument.IsNull(convertedObject, nameof(convertedObject));

            using (var streamRibbon = new MemoryStream())
            {
                var serializer = new DataContractJsonSerializer(typeof(T));
                serializer.WriteObject(streamRibbon, convertedObject);

                // The serializer leaves the stream at its end; without the rewind, ReadToEnd would
                // return an empty string.
                streamRibbon.Position = 0;

                using (var streamReader = new StreamReader(streamRibbon))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        public static T StringToObject<T>(string rudeString) where T : class
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(rudeString, nameof(rudeString));

            using (var ms = new MemoryStream())
            {
                using (var sw = new StreamWriter(ms))
                {
                    var serializer = new DataContractJsonSerializer(typeof(T));
                    sw.Write(rudeString);
                    // Flush pushes the buffered text into the stream, and the rewind lets
                    // ReadObject start at the first byte; without either step the serializer sees
                    // no data.
                    sw.Flush();
                    ms.Position = 0;
                    return (T)serializer.ReadObject(ms);
                }
            }
        }
    }
}
