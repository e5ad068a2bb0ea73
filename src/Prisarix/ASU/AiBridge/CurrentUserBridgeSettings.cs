using Prisarix.ASU.AiBridge.Channel;
using Prisarix.Studio.Core;
using Prisarix.Utils;
using System;
using System.IO;

namespace Prisarix.ASU.AiBridge;

/// <summary>
/// Настройки моста. Основа — файл, поставляемый рядом со сборкой. Личный файл пользователя
/// ложится поверх него.
/// </summary>
[Component(typeof(IBridgeSettings))]
public sealed class CurrentUserBridgeSettings : IBridgeSettings
{
    /// <summary>Имя файла настроек моста.</summary>
    public const string FileName = "Prisarix.ASU.AiBridge.json";

    private const long Megabyte = 1024L * 1024;

    /// <summary>Лимит журнала. Он читается при первом обращении.</summary>
    private readonly Lazy<long> _journalMaxLength;

    /// <summary>Собирает настройки по папкам пользователя.</summary>
    public CurrentUserBridgeSettings(IDirectories directories)
    {
        Guard.ThrowIf.Argument.IsNull(directories);

        // If the assembly location has no folder, the shipped file is looked up by name relative
        // to the working folder.
        string shippedFile = Path.Combine(Path.GetDirectoryName(typeof(CurrentUserBridgeSettings).Assembly.Location) ?? string.Empty, FileName);
        // The files are read only on first use, so a broken shipped file throws there and not at
        // construction.
        _journalMaxLength = new Lazy<long>(() => ReadJournalMaxLength(shippedFile, Path.Combine(directories.LocalUserSettings, FileName)));
    }

    /// <summary>Лимит журнала в байтах.</summary>
    public long JournalMaxLength => _journalMaxLength.Value;

    /// <summary>
    /// Лимит журнала в байтах. Он берётся из личного файла, а иначе из поставляемого. Если в
    /// поставляемом файле лимита нет, это ошибка.
    /// </summary>
    public static long ReadJournalMaxLength(string shippedFile, string userFile)
    {
        Guard.ThrowIf.Argument.IsNull(shippedFile);
        Guard.ThrowIf.Argument.IsNull(userFile);

        // The user value wins; the shipped file is read only when the user file gives none, and
        // its read errors are not caught.
        int megabytes = UserMegabytes(userFile) ??
            BridgeSettingsFile.JournalMaxMegabytes(File.ReadAllText(shippedFile), shippedFile) ??
            throw new InvalidDataException($"{shippedFile} sets no journal.maxMegabytes");

        // The value is widened before multiplying, so 4096 megabytes gives 4294967296 bytes
        // without int overflow.
        return megabytes * Megabyte;
    }

    /// <summary>
    /// Лимит из личного файла. Если файла нет или он не читается, возвращает <c>null</c>.
    /// </summary>
    private static int? UserMegabytes(string userFile)
    {
        if (!File.Exists(userFile))
        {
            return null;
        }

        try
        {
            // A malformed or locked user file falls back to the shipped value instead of failing.
            return BridgeSettingsFile.JournalMaxMegabytes(File.ReadAllText(userFile), userFile);
        }
        catch (Exception exception) when (exception is InvalidDataException or IOException or UnauthorizedAccessException)
        {
            return null;
        }
    }
}
