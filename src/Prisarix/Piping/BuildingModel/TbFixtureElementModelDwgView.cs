/*
 * Extends the in-building element view with fixture data: internal diameter, conventional
 * pressure, operating pressure and a code or short name. Each of these is a UGO property and a
 * note field, and the diameter is also shown read-only in the property grid. The class registers
 * its own UGO code, and its new Version constant feeds the attribute. The base
 * TbElementModelDwgView.Version still reads 7. Its tooltip is the base tooltip text followed by
 * the extensions text.
 */
using Prisarix.Acad;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.Localization;
using Prisarix.Reflection;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Studio.DocCore;

namespace Prisarix.Piping.BuildingModel
{
    /// <summary>
    /// Графика арматуры, расположенной в здании
    /// </summary>
    [UgoType(
        Code = 6516,
        Text = PipingCommonLocalizationDictionary.Арматура_Модель_,
        Version = TbFixtureElementModelDwgView.Version,
        IsVisibleInUgoEditor = true
        )]
    [NoteTable(Text = PipingCommonLocalizationDictionary.Арматура_3DМодель_)]
    [OldNoteType("TbFixtureElementModel")]
    public sealed class TbFixtureElementModelDwgView : TbElementModelDwgView
    {
        /// <summary>
        /// Версия
        /// </summary>
        public new const int Version = 8;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="TbFixtureElementModelDwgView"/>.
        /// </summary>
        /// <param name="net"></param>
        public TbFixtureElementModelDwgView(IAcadNet net) : base(net)
        { }

        /// <summary>
        /// ReadOnly only blocks editing in the property grid; the setter stays public, so code can
        /// still assign the diameter.
        /// </summary>
        [PropertyOrder(10)]
        [Property(Text = PipingDBLocalizationDictionary.Dвн_Мм,
            Category = PlatformLocalizationDictionary.Главная,
            ReadOnly = true)]
        [UgoProperty]
        [NoteField(Text = PipingDBLocalizationDictionary.Dвн_Мм)]
        public double Diameter { get; set; }

        [UgoProperty]
        [NoteField(Text = PipingDBLocalizationDictionary.Условное_давление_кгс_см2)]
        public double ConventionalPressure { get; set; }

        [UgoProperty]
        [NoteField(Text = PipingDBLocalizationDictionary.Рабочее_давление_кгс_см2)]
        public double OperatingPressure { get; set; }

        [UgoProperty]
        [NoteField(Text = PipingDBLocalizationDictionary.КодилиКраткое_название_для_ведомости)]
        public string CodeOrShortName { get; set; }

        protected override string GetTooltipString()
        {
            // The two parts are joined with no separator, so any line break or spacing between
            // them must come from the strings themselves.
            return ToolTipString + GetExtensionsTooltipString();
        }
    }
}
