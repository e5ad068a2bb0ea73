using System;
namespace Prisarix.RBim.RPlatform.Application {
    /// <summary>
    /// Описывает информацию, актуальную для приложения.
    /// </summary>
    public interface IApplicationInformation {
        /// <summary>
        /// Название приложения.
        /// </summary>
        string ProductName { get; }

        /// <summary>
        /// Версия приложения.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Версия Revit, под которую собирается приложение.
        /// </summary>
        string RevitVersion { get; }

        /// <summary>
        /// Идентификатор продукта.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Путь до директории, в которой установлено приложение.
        /// </summary>
        string FamilyDirectory { get; }

        /// <summary>
        /// Путь, где хранятся файлы приложения, которые не изменяются пользователем.
        /// </summary>
        string ProgramDataFolder { get; }

        /// <summary>
        /// Путь, где хранятся файлы приложения, которые может изменять пользователь.
        /// </summary>
        string AppDataFolder { get; }

        /// <summary>
        /// Путь до файла с общими параметрами приложения.
        /// </summary>
        string SharedParametersFile { get; }

        /// <summary>
        /// Сборка программы (Production | Development)
        /// </summary>
        string Environment { get; }

        /// <summary>
        /// Путь до файлов с описанием таблиц
        /// </summary>
        string XmlTablesDirectory { get; }

        /// <summary>
        /// Путь до шаблонов семейства
        /// </summary>
        string FamilyTemplatesDirectory { get; }
    }
}
