using System;
using System.IO;
using System.Text;

namespace Prisarix.Utils.OperationSystem
{
    /// <summary>
    /// Joins path parts with the directory separator of one operating system. Parts written with the other
    /// system's separator (for example <c>"Report\\Register\\Register.config"</c> on Linux) are converted, so callers
    /// can keep their relative paths in one form.
    /// </summary>
    public sealed class PathCombiner
    {
        private readonly char _separator;
        private readonly char _otherSeparator;
        private readonly OsType _osType;

        public PathCombiner(OsType osType)
        {
            _osType = osType;
            _separator = osType == OsType.Windows ? '\\' : '/';
            _otherSeparator = osType == OsType.Windows ? '/' : '\\';
        }

        /// <summary>
        /// Combines the parts as <see cref="Path.Combine(string[])"/> does: a rooted part discards what came before it,
        /// empty parts are skipped, and one separator is put between parts that lack it.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="paths"/> or one of its parts is null.</exception>
        public string Combine(params string[] paths)
        {
            if (paths == null)
            {
                throw new ArgumentNullException(nameof(paths));
            }

            var result = new StringBuilder();
            foreach (string path in paths)
            {
                if (path == null)
                {
                    throw new ArgumentNullException(nameof(paths));
                }

                if (path.Length == 0)
                {
                    continue;
                }

                string part = Normalize(path);
                if (IsRooted(part))
                {
                    result.Clear();
                }
                else if (result.Length > 0 && result[result.Length - 1] != _separator)
                {
                    result.Append(_separator);
                }

                result.Append(part);
            }

            return result.ToString();
        }

        /// <summary>
        /// The user's temporary folder, ending with the separator.
        /// </summary>
        public string GetTempPath()
        {
            string path = Normalize(Path.GetTempPath());
            return path.Length == 0 || path[path.Length - 1] == _separator ? path : path + _separator;
        }

        private string Normalize(string path) => path.Replace(_otherSeparator, _separator);

        private bool IsRooted(string path)
        {
            if (path[0] == _separator)
            {
                return true;
            }

            // A drive letter ("C:") roots a path only on Windows.
            return _osType == OsType.Windows && path.Length >= 2 && path[1] == ':' && char.IsLetter(path[0]);
        }
    }
}
