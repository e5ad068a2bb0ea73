using System;
using System.IO;

namespace AutoTests.Common.Tools;

public static class PathUtils {

    public static void ValidateDirExists( string path ) {
        if ( !Directory.Exists( path ) ) {
            throw new DirectoryNotFoundException( "Директория не существует: " + path );
        }
    }

    /// <summary>
    /// Creates only when missing; the second check turns a silent creation failure into an
    /// IOException.
    /// </summary>
    public static void EnsureDirExists( string path ) {
        if ( !Directory.Exists( path ) ) {
            Directory.CreateDirectory( path );
            if ( !Directory.Exists( path ) ) {
                throw new IOException( "Не удалось создать директорию: " + path );
            }
        }
    }

    /// <summary>
    /// Unlike EnsureDirExists, an existing folder is an error, so each caller gets a fresh
    /// directory.
    /// </summary>
    public static void CreateNewDirectoryOrThrow( string path ) {
        if ( Directory.Exists( path ) ) {
            throw new IOException( "Директория уже существует и не может быть перезаписана: " + path );
        }

        Directory.CreateDirectory( path );
        if ( !Directory.Exists( path ) ) {
            throw new IOException( "Не удалось создать директорию: " + path );
        }
    }

    public static void ValidateFileExists( string path ) {
        if ( !File.Exists( path ) ) {
            throw new FileNotFoundException( "Файл не существует: " + path );
        }
    }

    public static string ExpandEnvironmentVariables( this string path ) => Environment.ExpandEnvironmentVariables( path );

    /// <summary>
    /// Returns a bool indicating whether this path points to
    /// a file or directory that is a descendant of `root` or in other words,
    /// a subfolder of the `root` directory.
    /// </summary>
    public static bool IsSubfolderOf( this string path, string root ) {
        // Example: root "C:\a", path "C:\a\b\c" gives "b\c" (inside); path "C:\x" gives "..\x"
        // (outside). On a different drive the result stays rooted.
        var relative = Path.GetRelativePath( root, path );

        // If the target is below root, then
        //    the relative path will not start with ..
        //    and the relative path will not represent an absolute path.
        return !relative.StartsWith( "..", StringComparison.Ordinal ) && !Path.IsPathRooted( relative );

    }

    /// <summary>
    /// Throws exception if file exists
    /// </summary>
    public static void EnsureFileDoesNotExist( string path ) {
        if ( File.Exists( path ) ) {
            throw new IOException( "Файл уже существует и не может быть перезаписан: " + path );
        }
    }

}
