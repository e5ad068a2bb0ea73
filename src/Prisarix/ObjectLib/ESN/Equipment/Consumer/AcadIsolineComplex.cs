/*
 * Defines a drawing complex for a line of equal illumination. It carries an Illumination value
 * that appears read-only in the property grid and as a note table field. The tooltip combines the
 * type name, this value and the lux unit.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.ObjectLib.ESN.Equipment.Consumer
{
    /// <summary>
    /// Базовый класс линии одинаковой освещённости
    /// </summary>
    [UsedImplicitly]
    [UgoType(3093,
        Text = ElsLocalizationDictionary.AcadIsolineComplex,
        Version = Version,
        IsVisibleInUgoEditor = false)]
    [NoteTable(Text = ElsLocalizationDictionary.AcadIsolineComplex)]
    public class AcadIsolineComplex : AcadComplex, ISchemaObject
    {
        /// <summary>
        /// The new modifier hides an inherited Version. The UgoType attribute on this class
        /// resolves to this constant.
        /// </summary>
        public new const int Version = 4;

        #region Инициализация

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="net">Чистый Net</param>
        public AcadIsolineComplex(IAcadNet net) : base(net)
        {
        }

        #endregion Инициализация

        #region Свойства

        /// <summary>
        /// ReadOnly only affects the property editor; the setter stays public, so code can still
        /// assign the value.
        /// </summary>
        [UgoProperty]
        [Property(
            Text = WireCommonLocalizationDictionary.Illumination,
            Category = PlatformLocalizationDictionary.Parameters,
            ReadOnly = true
            )]
        [NoteField(Text = WireCommonLocalizationDictionary.Illumination)]
        public double Illumination { get; set; }

        #endregion Свойства

        #region Методы (protected)

        protected override string GetTooltipString()
        {
            // The result reads as name, value and unit separated by single spaces, with the value
            // formatted by ToInvariantString.
            return $"{LocalizationManager.Localize(ElsLocalizationDictionary.AcadIsolineComplex)} {Illumination.ToInvariantString()} {LocalizationManager.Localize(ElsLocalizationDictionary.Lux)}";
        }

        #endregion Методы (protected)
    }
}
