using System;
using System.IO;
using System.Linq;

namespace Prisarix.Utils.OperationSystem
{
    /// <summary>
    /// Соединяет части пути с разделителем каталогов заданной операционной системы; части могут быть записаны
    /// с разделителями любой системы.
    /// </summary>
    public sealed class PathCombiner
    {
        private readonly char _separator;
        private readonly char _otherSeparator;

        /// <summary>
        /// Создаёт соединитель путей для операционной системы.
        /// </summary>
        public PathCombiner(OsType os)
        {
            _separator = os == OsType.Windows ? '\\' : '/';
            _otherSeparator = os == OsType.Windows ? '/' : '\\';
        }

        /// <summary>
        /// Соединяет части пути; пустые части пропускаются, часть с корнем начинает путь заново.
        /// </summary>
        public string Combine(params string[] paths)
        {
            if (paths == null)
                throw new ArgumentNullException(nameof(paths));

            string[] parts = paths.Where(p => !string.IsNullOrEmpty(p))
                                  .Select(p => p.Replace(_otherSeparator, _separator))
                                  .ToArray();
            string result = string.Empty;
            foreach (string part in parts)
            {
                if (result.Length == 0 || IsRooted(part))
                    result = part;
                else if (result[result.Length - 1] == _separator)
                    result += part;
                else
                    result += _separator + part;
            }

            return result;
        }

        /// <summary>
        /// Каталог временных файлов пользователя, записанный с разделителем этой операционной системы.
        /// </summary>
        public string GetTempPath()
        {
            return Path.GetTempPath().Replace(_otherSeparator, _separator);
        }

        private bool IsRooted(string path)
        {
            if (path[0] == _separator)
                return true;
            return _separator == '\\' && path.Length >= 2 && path[1] == Path.VolumeSeparatorChar;
        }
    }
}
