namespace Prisarix.RBim.RPlatform.Analysis {
    /// <summary>
    /// Тип настройки отображения цветом.
    /// </summary>
    public enum ColorSettingsType {
        /// <summary>
        /// Градиент.
        /// </summary>
        GradientColor = 0,

        /// <summary>
        /// Диапазоны сплошных цветов.
        /// </summary>
        SolidColorRanges = 1
    }
}
