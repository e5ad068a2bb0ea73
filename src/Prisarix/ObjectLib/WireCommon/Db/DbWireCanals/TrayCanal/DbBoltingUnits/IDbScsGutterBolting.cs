/*
 * Gets and sets the element type of a gutter bolting unit and its IsHeight flag.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits
{
    public interface IDbScsGutterBolting
    {
        /// <summary>
        /// Placed at position 202 in the grid; defaults to POST.
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипЭлемента, Category = PlatformLocalizationDictionary.ОбщиеСв, DefaultValue = ScsGutterBoltingTypeEnum.POST)]
        ScsGutterBoltingTypeEnum СanalBoltingType { get; set; }

        /// <summary>
        /// Hidden and read-only in the grid, with the raw text IsHeight as its label.
        /// </summary>
        [DataFieldPrimitive(Text = "IsHeight", Category = PlatformLocalizationDictionary.КонструктивнаяИнформация_, Visible = false, ReadOnly = true)]
        bool IsHeight { get; set; }
    }
}
