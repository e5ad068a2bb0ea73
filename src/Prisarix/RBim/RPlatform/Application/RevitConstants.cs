// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable UnusedMember.Global
namespace Prisarix.RBim.RPlatform.Application {
    /// <summary>
    /// Описывает константы, используемые при работе с Revit.
    /// </summary>
    public sealed class RevitConstants {
        /// <summary>
        /// Расширение для файлов cемейств.
        /// </summary>
        public const string FamilyFileExtension = ".rfa";

        /// <summary>
        /// Расширение для файлов проектов.
        /// </summary>
        public const string ProjectFileExtension = ".rvt";

        /// <summary>
        /// Расширение для файлов шаблонов семейств.
        /// </summary>
        public const string FamilyTemplateFileExtension = ".rft";

        /// <summary>
        /// Префикс для семейств, загружаемых из плагина.
        /// </summary>
        public const string FamilyPrefix = "RChain.";
    }
}
