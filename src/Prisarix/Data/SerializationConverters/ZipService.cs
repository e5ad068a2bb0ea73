using System.IO;
using System.IO.Compression;

namespace Prisarix.Data.SerializationConverters
{
    /// <summary>
    /// Packs the bytes of a stored field with gzip and unpacks them again.
    /// </summary>
    public static class ZipService
    {
        public static byte[] Zip(byte[] data)
        {
            Guard.ThrowIf.Argument.IsNull(data);

            using (var output = new MemoryStream())
            {
                using (var zip = new GZipStream(output, CompressionLevel.Optimal, leaveOpen: true))
                {
                    zip.Write(data, 0, data.Length);
                }

                return output.ToArray();
            }
        }

        /// <summary>
        /// Bytes that were not packed by <see cref="Zip"/> throw <see cref="InvalidDataException"/>,
        /// which tells the reader to take them as they are.
        /// </summary>
        public static byte[] UnZip(byte[] data)
        {
            Guard.ThrowIf.Argument.IsNull(data);

            using (var input = new MemoryStream(data, writable: false))
            using (var zip = new GZipStream(input, CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                zip.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
