/*
 * Tracks which database file extensions are supported and which provider is active, and uses them
 * to build file-dialog filter strings and to find database files in a folder. ActiveDbProvider is
 * shared static state that chooses between the .db and .sdf extensions. Directory scans compare
 * lowercased extensions against the supported list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.Platform.Localization;

namespace Prisarix.Data.DbSourceFile;

public static class DbFileExtension
{
    private static readonly IReadOnlyList<string> SupportedDbExtensions;
    
    static DbFileExtension()
    {
        SupportedDbExtensions = new List<string> { SdfExtension, LdbExtension };
    }

    public static bool IsSupportedExtension(string extenstion)
    {
        // Exact, case-sensitive match that includes the leading dot: ".db" matches, but ".DB" and
        // "db" do not.
        return SupportedDbExtensions.Contains(extenstion);
    }
    public static DbProvider ActiveDbProvider { get; set; }

    public static string SdfExtension => ".sdf";

    public static string LdbExtension => ".db";

    public static string ActiveDbExtension
    {
        get
        {
            // Any provider other than Sqlite yields .sdf.
            return ActiveDbProvider == DbProvider.Sqlite ? LdbExtension : SdfExtension;
        }
    }

    public static string GetActiveDb()
    {
        // Non-Sqlite providers get a single entry, "(*.sdf) | *.sdf"; Sqlite gets three
        // pipe-separated entries, for .db, for .sdf, and for both together.
        if (ActiveDbProvider != DbProvider.Sqlite)
            return "(*" + SdfExtension + ") | *" + SdfExtension;

        return PlatformLocalizationDictionary.Database18.GetLocalizedString() 
               + $"(*{LdbExtension}) | *{LdbExtension}|" 
               + PlatformLocalizationDictionary.Database18.GetLocalizedString() 
               + $"(*{SdfExtension}) | *{SdfExtension}|" 
               + PlatformLocalizationDictionary.Database19.GetLocalizedString() 
               + $"(*{SdfExtension};*{LdbExtension}) | *{SdfExtension};*{LdbExtension}"; 
    }

    public static bool IsDbFilesInDirectory(string directory)
    {
        // Unlike GetDbFilesInDirectory, this method neither checks that the directory exists nor
        // checks that the files are readable.
        return Directory.EnumerateFiles(directory, "*.*", SearchOption.TopDirectoryOnly)
            .Any(filePath=> SupportedDbExtensions.Contains(Path.GetExtension(filePath)?.ToLowerInvariant()));
    }

    public static IEnumerable<string> GetDbFilesInDirectory(string directory)
    {
        if (!Directory.Exists(directory))
            return new List<string>();

        // Only files that match a supported extension and that the current Windows user can read
        // are kept; ToList runs the scan once, here.
        return Directory.EnumerateFiles(directory, "*.*", SearchOption.TopDirectoryOnly)
            .Where(filePath => SupportedDbExtensions.Contains(Path.GetExtension(filePath)?.ToLowerInvariant()) && UserCanReadFile(filePath))
            .ToList();
    }

    private static bool UserCanReadFile(string fileName)
    {
        var accessRights = new UserFileAccessRights(fileName);
        return accessRights.Can(System.Security.AccessControl.FileSystemRights.Read);
    }
}
