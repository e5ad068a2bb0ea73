/*
 * Resolves the journal size cap in bytes from two JSON settings files. The constructor only builds
 * the two paths. The files are read on the first JournalMaxLength access through a Lazy, and later
 * accesses reuse that value. A readable user file that sets the cap takes precedence. Otherwise
 * the shipped file beside the assembly must set it.
 */
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Studio.Core;
using Prisarix.Utils;
using System;
using System.IO;

namespace Prisarix.CAE.AiBridge
{
    /// <summary>
    /// Reads the journal size cap once, at first use. The current user's settings file is used when it exists and can be read. Otherwise the file shipped beside the assembly is used, and it must set the cap.
    /// </summary>
    [Component]
    public sealed class CurrentUserBridgeSettings : IBridgeSettings
    {
        private const string ShippedFileName = "Prisarix.CAE.AiBridge.json";
        private const long Megabyte = 1024L * 1024L;

        private readonly Lazy<long> _journalMaxLength;

        public CurrentUserBridgeSettings(IDirectories directories, IBridgeProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(directories, nameof(directories));
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            // An assembly location with no directory leaves a bare file name, which resolves
            // against the current directory.
            string shippedFile = Path.Combine(Path.GetDirectoryName(typeof(CurrentUserBridgeSettings).Assembly.Location) ?? string.Empty, ShippedFileName);
            string userFileName = UserFileName(product.Product);

            // With this Lazy constructor, an exception thrown by the read is cached. A shipped
            // file without the cap then throws again on every access.
            _journalMaxLength = new Lazy<long>(() => ReadJournalMaxLength(shippedFile, Path.Combine(directories.LocalUserSettings, userFileName)));
        }

        public long JournalMaxLength => _journalMaxLength.Value;

        public static string UserFileName(BridgeProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            return "Prisarix." + product.Name + ".AiBridge.json";
        }

        public static long ReadJournalMaxLength(string shippedFile, string userFile)
        {
            Guard.ThrowIf.Argument.IsNull(shippedFile, nameof(shippedFile));
            Guard.ThrowIf.Argument.IsNull(userFile, nameof(userFile));

            int? megabytes = UserMegabytes(userFile);
            // Errors from reading or parsing the shipped file are not caught here and reach the
            // caller.
            int configured = megabytes ?? BridgeSettingsFile.JournalMaxMegabytes(File.ReadAllText(shippedFile), shippedFile) ?? throw new InvalidDataException(shippedFile + " sets no journal.maxMegabytes");

            // Megabyte is a long, so the product is computed as a long. A cap of 50 gives
            // 52,428,800 bytes, and 4,096 gives 4,294,967,296 without int overflow.
            return configured * Megabyte;
        }

        /// <summary>
        /// Returns null, so the shipped file is used, when the user file is missing, unreadable,
        /// malformed or sets no cap. A file deleted between the Exists check and the read surfaces
        /// as an IOException and is handled the same way. Any other exception type propagates.
        /// </summary>
        private static int? UserMegabytes(string userFile)
        {
            if (!File.Exists(userFile))
                return null;

            try
            {
                return BridgeSettingsFile.JournalMaxMegabytes(File.ReadAllText(userFile), userFile);
            }
            catch (Exception ex) when (ex is InvalidDataException or IOException or UnauthorizedAccessException)
            {
                return null;
            }
        }
    }
}
