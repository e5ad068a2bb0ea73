using System.IO;
using System.IO.Compression;
using System.Threading;

using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Attachments;

/// <summary>Checks the contents of an Office document package.</summary>
internal static class OfficePackage
{
    private const int BufferSize = 80 * 1024;

    /// <summary>Raises an exception when a package contains more data than permitted.</summary>
    /// <param name="content">The stream with the document content.</param>
    /// <param name="maxUnpackedBytes">The maximum total size of the data inside the package.</param>
    /// <param name="cancellationToken">The notification about operation cancellation.</param>
    public static void ThrowIfTooLarge(Stream content, long maxUnpackedBytes, CancellationToken cancellationToken)
    {
        ThrowIf.Argument.IsNull(content);

        long origin = content.Position;

        // The package is opened leaving the stream open, since the caller goes on reading it.
        using (ZipArchive package = new ZipArchive(content, ZipArchiveMode.Read, true))
        {
            // The first pass trusts the sizes declared in entry headers and rejects the file
            // before unpacking anything.
            long reservation = maxUnpackedBytes;

            foreach (ZipArchiveEntry part in package.Entries)
            {
                if (part.Length > reservation)
                    throw new PackageTooLargeException(maxUnpackedBytes);

                reservation -= part.Length;
            }

            // The second pass counts bytes actually inflated, since declared sizes can understate
            // the data.
            long remaining = maxUnpackedBytes;
            byte[] buffer = new byte[BufferSize];

            foreach (ZipArchiveEntry part in package.Entries)
            {
                remaining = Unpack(part, buffer, remaining, cancellationToken);

                // The budget is shared by all parts, so a single negative result ends the check.
                if (remaining < 0)
                    throw new PackageTooLargeException(maxUnpackedBytes);
            }
        }

        // Restored only on success; a thrown exception leaves the position wherever reading
        // stopped.
        content.Position = origin;
    }

    /// <summary>Unpacks a single package part.</summary>
    /// <param name="part">The package part.</param>
    /// <param name="buffer">The buffer for unpacking.</param>
    /// <param name="remaining">The permitted amount of data that hasn't been unpacked yet.</param>
    /// <param name="cancellationToken">The notification about operation cancellation.</param>
    /// <returns>The remaining permitted amount of data; a negative value when the limit has already been exceeded.</returns>
    private static long Unpack(ZipArchiveEntry part, byte[] buffer, long remaining, CancellationToken cancellationToken)
    {
        try
        {
            using (Stream data = part.Open())
            {
                // Reading stops as soon as the budget goes negative, so at most one buffer past
                // the limit is inflated.
                for (int read; remaining >= 0 && (read = data.Read(buffer)) > 0;)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    remaining -= read;
                }
            }
        }
        catch (InvalidDataException)
        {
            // The library validates a part's format lazily when the bytes are read, while the size of the data is taken from its header; other parts needn't be affected.
        }

        return remaining;
    }
}
