using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Prisarix.Utils.IO
{
    /// <summary>
    /// Имена файлов и пути: проверка и исправление имен, относительные пути файлов проекта,
    /// свободное имя для нового файла, копирование папки.
    /// </summary>
    public static class IO
    {
        private static readonly char[] InvalidFileNameChars = Path.GetInvalidFileNameChars();
        private static readonly char[] InvalidPathChars = Path.GetInvalidPathChars();

        /// <summary>
        /// Имя файла, в котором недопустимые символы заменены на '_'; null дает пустую строку.
        /// </summary>
        public static string GetValidFileName(this string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }

            var chars = name.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                if (IsInvalidFileNameChar(chars[i]))
                {
                    chars[i] = '_';
                }
            }

            return new string(chars);
        }

        /// <summary>
        /// Имя пусто, состоит из пробелов или содержит недопустимый в имени файла символ.
        /// </summary>
        public static bool IsInvalidFileName(string name)
        {
            return string.IsNullOrWhiteSpace(name) || name.Any(IsInvalidFileNameChar);
        }

        /// <summary>
        /// Символ недопустим в имени файла.
        /// </summary>
        public static bool IsInvalidFileNameChar(char c)
        {
            return Array.IndexOf(InvalidFileNameChars, c) >= 0;
        }

        /// <summary>
        /// Путь содержит недопустимый в пути символ.
        /// </summary>
        public static bool IsInvalidPathCharsPresent(string path)
        {
            return !string.IsNullOrEmpty(path) && path.IndexOfAny(InvalidPathChars) >= 0;
        }

        /// <summary>
        /// Путь пуст, содержит недопустимые символы или не является полным (с диском или
        /// сетевым корнем).
        /// </summary>
        public static bool IsInvalidPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || IsInvalidPathCharsPresent(path))
            {
                return true;
            }

            try
            {
                return !Path.IsPathRooted(path) || Path.GetFullPath(path).Length == 0;
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// Символ – управляющая клавиша (Backspace, Ctrl+C и т. п.), а не вводимый символ.
        /// </summary>
        public static bool IsCorrectCommands(char c)
        {
            return char.IsControl(c);
        }

        /// <summary>
        /// Путь <paramref name="path"/> относительно папки файла <paramref name="basePath"/>;
        /// путь на другом диске остается полным.
        /// </summary>
        public static string GetRelatedPath(string basePath, string path)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(basePath))
            {
                return path ?? string.Empty;
            }

            var baseDirectory = Path.GetDirectoryName(Path.GetFullPath(basePath)) ?? string.Empty;
            var fullPath = Path.GetFullPath(path);
            if (!string.Equals(Path.GetPathRoot(baseDirectory), Path.GetPathRoot(fullPath), StringComparison.OrdinalIgnoreCase))
            {
                return fullPath;
            }

            var baseUri = new Uri(AppendSeparator(baseDirectory));
            var relative = Uri.UnescapeDataString(baseUri.MakeRelativeUri(new Uri(fullPath)).ToString());
            return relative.Replace('/', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Полный путь <paramref name="path"/>, заданного относительно папки файла
        /// <paramref name="basePath"/>; полный путь возвращается как есть.
        /// </summary>
        public static string GetFullPath(string basePath, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }

            if (Path.IsPathRooted(path) || string.IsNullOrEmpty(basePath))
            {
                return Path.GetFullPath(path);
            }

            var baseDirectory = Path.GetDirectoryName(Path.GetFullPath(basePath)) ?? string.Empty;
            return Path.GetFullPath(Path.Combine(baseDirectory, path));
        }

        /// <summary>
        /// Свободное имя нового файла (без расширения): <paramref name="prefix"/>, а если оно
        /// занято – <paramref name="prefix"/> с номером 1, 2 и т. д. Имя занято, если в папке есть
        /// такой файл или папка, если файл с ним есть среди <paramref name="usedPaths"/> или если
        /// оно совпадает (без учета регистра) с одним из <paramref name="usedNames"/>.
        /// </summary>
        public static string GetNewFileName(string directory, string prefix, string extension, IEnumerable<string> usedPaths, IEnumerable<string> usedNames)
        {
            prefix = GetValidFileName(prefix);
            var ext = string.IsNullOrEmpty(extension) ? string.Empty : (extension.StartsWith(".") ? extension : "." + extension);
            var takenPaths = new HashSet<string>(
                (usedPaths ?? Enumerable.Empty<string>()).Where(p => !string.IsNullOrEmpty(p)).Select(NormalizePath),
                StringComparer.OrdinalIgnoreCase);
            var takenNames = new HashSet<string>(
                (usedNames ?? Enumerable.Empty<string>()).Where(n => n != null),
                StringComparer.OrdinalIgnoreCase);

            for (var number = 0; ; number++)
            {
                var name = number == 0 ? prefix : prefix + " " + number;
                if (takenNames.Contains(name))
                {
                    continue;
                }

                if (!string.IsNullOrEmpty(directory))
                {
                    var path = Path.Combine(directory, name + ext);
                    if (File.Exists(path) || System.IO.Directory.Exists(Path.Combine(directory, name)) || takenPaths.Contains(NormalizePath(path)))
                    {
                        continue;
                    }
                }

                return name;
            }
        }

        /// <summary>
        /// Копирует папку со всем содержимым. Папки, для которых <paramref name="isExcludedDirectory"/>
        /// истинно, и файлы, для которых истинно <paramref name="isExcludedFile"/>, пропускаются.
        /// Существующие файлы перезаписываются.
        /// </summary>
        public static void CopyDirectory(string source, string target, Func<string, bool> isExcludedDirectory, Func<string, bool> isExcludedFile)
        {
            System.IO.Directory.CreateDirectory(target);

            foreach (var file in System.IO.Directory.GetFiles(source))
            {
                if (isExcludedFile != null && isExcludedFile(file))
                {
                    continue;
                }

                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }

            var fullTarget = NormalizePath(target);
            foreach (var directory in System.IO.Directory.GetDirectories(source))
            {
                // The target may lie inside the source; it is never copied into itself.
                if (string.Equals(NormalizePath(directory), fullTarget, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (isExcludedDirectory != null && isExcludedDirectory(directory))
                {
                    continue;
                }

                CopyDirectory(directory, Path.Combine(target, Path.GetFileName(directory)), isExcludedDirectory, isExcludedFile);
            }
        }

        private static string NormalizePath(string path)
        {
            try
            {
                return Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            }
            catch (Exception)
            {
                return path;
            }
        }

        private static string AppendSeparator(string directory)
        {
            return directory.EndsWith(Path.DirectorySeparatorChar.ToString()) ? directory : directory + Path.DirectorySeparatorChar;
        }
    }
}
