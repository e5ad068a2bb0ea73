using Prisarix.RbimExchange.Resources;
using System.IO;

namespace Prisarix.RbimExchange.Import
{
	/// <summary>
    /// Класс загрузки файла
    /// </summary>
    public sealed class FileLoader
    {
        /// <summary>
        /// Метод загрузки файла
        /// </summary>
        /// <param name="filePath">Путь до файла</param>
        /// <returns>Возвращает содержимое файла</returns>
        public string Load(string filePath)
        {
            // A missing or unreadable file throws from File.ReadAllText; it is not caught here.
            Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));
            return File.ReadAllText(filePath);
        }
    }
}
