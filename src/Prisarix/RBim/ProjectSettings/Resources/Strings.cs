namespace Prisarix.RBim.ProjectSettings.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Localized strings of the project settings. Each is looked up in the assembly's
    /// Prisarix.RBim.ProjectSettings.Resources.Strings resources for <see cref="Culture"/>; when the
    /// assembly carries no such resources, the built-in Russian text is used.
    /// </summary>
    public static class Strings
    {
        private static readonly ResourceManager ResourceManager =
            new ResourceManager("Prisarix.RBim.ProjectSettings.Resources.Strings", typeof(Strings).Assembly);

        /// <summary>
        /// The culture to look the strings up for; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string Помещения => Get(nameof(Помещения), "Помещения");

        public static string Пространства => Get(nameof(Пространства), "Пространства");

        public static string НеизвестныйТипПространственногоЭлемента =>
            Get(nameof(НеизвестныйТипПространственногоЭлемента), "Неизвестный тип пространственного элемента");

        public static string НастройкиПроекта => Get(nameof(НастройкиПроекта), "Настройки проекта");

        public static string НастройкиПроектаОписание =>
            Get(nameof(НастройкиПроектаОписание), "Настройки обмена моделью для текущего проекта");

        public static string ПапкаСемейств => Get(nameof(ПапкаСемейств), "Папка семейств");

        public static string ПространственныеЭлементы => Get(nameof(ПространственныеЭлементы), "Пространственные элементы");

        public static string ВключатьГрафическиеЭлементы =>
            Get(nameof(ВключатьГрафическиеЭлементы), "Включать графические элементы");

        public static string Отмена => Get(nameof(Отмена), "Отмена");

        private static string Get(string name, string fallback)
        {
            try
            {
                return ResourceManager.GetString(name, Culture) ?? fallback;
            }
            catch (MissingManifestResourceException)
            {
                return fallback;
            }
        }
    }
}
