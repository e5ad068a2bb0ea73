/*
 * Wraps a Revit AnalysisDisplayColorSettings object and fills it from platform-neutral values. The
 * enum value, the maximum color and the intermediate value/color pairs are each converted to their
 * Revit types and written straight into the wrapped object, which RevitSettings exposes for
 * passing to other Revit calls.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;

using Prisarix.RBim.RPlatform.Analysis;

namespace Prisarix.RPlatform.Realization.Analysis
{
    /// <summary>
    /// Цветовые настройки
    /// </summary>
    public sealed class RevitAnalysisDisplayColorSettings : IAnalysisDisplayColorSettings
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public RevitAnalysisDisplayColorSettings(AnalysisDisplayColorSettings revitSettings)
        {
            // The guard rejects null before it is stored, so every later setter can write into
            // RevitSettings without a null check.
            Guard.ThrowIf.Argument.IsNull(revitSettings, nameof(revitSettings));

            RevitSettings = revitSettings;
        }

        /// <summary>
        /// Settings
        /// </summary>
        public AnalysisDisplayColorSettings RevitSettings { get; }

        /// <summary>
        /// Задать тип вычисления цветов
        /// </summary>
        public ColorSettingsType ColorSettingsType
        {
            // This property can only be set, and the cast keeps the numeric value. Each
            // ColorSettingsType member must therefore have the same number as the matching
            // AnalysisDisplayStyleColorSettingsType member.
            set => RevitSettings.ColorSettingsType = (AnalysisDisplayStyleColorSettingsType)value;
        }

        /// <summary>
        /// Задать цвет для максимального значения
        /// </summary>
        public void SetMaxColor(byte r, byte g, byte b)
        {
            RevitSettings.MaxColor = new Color(r, g, b);
        }

        /// <summary>
        /// Задать промежуточные цвета
        /// </summary>
        public void SetIntermediateColors(IEnumerable<ValueColor> map)
        {
            // Each ValueColor becomes one entry that pairs its R, G, B color with its Value, in
            // input order. ToList materializes the sequence because Revit takes a list; a null map
            // throws ArgumentNullException from Select.
            var colors = map.Select(c => new AnalysisDisplayColorEntry(new Color(c.R, c.G, c.B), c.Value)).ToList();
            RevitSettings.SetIntermediateColors(colors);
        }
    }
}
