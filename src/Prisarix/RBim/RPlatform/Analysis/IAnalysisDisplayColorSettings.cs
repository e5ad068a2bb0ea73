using System.Collections.Generic;
using Prisarix.RBim.RPlatform.Application;

namespace Prisarix.RBim.RPlatform.Analysis {
    /// <summary>
    /// Цветовые настройки для анализов.
    /// </summary>
    public interface IAnalysisDisplayColorSettings {
        /// <summary>
        /// Установить цвет для максимального значения.
        /// </summary>
        /// <param name="r">Красная компонента.</param>
        /// <param name="g">Зеленая компонента.</param>
        /// <param name="b">Синяя компонента.</param>
        void SetMaxColor(byte r, byte g, byte b);

        /// <summary>
        /// Установить цвета для промежуточных значений.
        /// </summary>
        /// <param name="map">Цветовая карта.</param>
        void SetIntermediateColors(IEnumerable<ValueColor> map);

        /// <summary>
        /// Установить значение типа настройки отображения цветом для данного анализа.
        /// </summary>
        ColorSettingsType ColorSettingsType {
            // Set-only, so callers cannot read back the current type.
            set;
        }
    }
}
