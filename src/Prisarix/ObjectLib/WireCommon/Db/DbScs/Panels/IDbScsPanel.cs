/*
 * Describes a catalogue SCS panel as it appears in the property grid: its installation type, the
 * drawing files and block names for its front and back views, its placement matrices, its height
 * and depth, and factory data. Each DataFieldPrimitive attribute sets that property's label,
 * category, visibility, editor or converter, and default value.
 */
using Prisarix.CAE.Db.Space;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
    public interface IDbScsPanel
    {
        /// <summary>
        /// Hidden and read-only in the grid, so code sets it and the user does not.
        /// </summary>
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипИсполнения, Category = PlatformLocalizationDictionary.ОбщиеСв, ReadOnly = true, Visible = false)]
        DeviceInstallationType InstallationType { get; set; }

        /// <summary>
        /// Defaults to 19-PANELS.dwg and is edited through a drawing-file open editor; the
        /// back-view file has the same default.
        /// </summary>
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ИмяФайлаБлокаУГО, Name = "BlockFileName", Category = WireCommonLocalizationDictionary.ВидПанели_УГО_, EditorType = typeof(ShellViewDwgOpenEditor), DefaultValue = "19-PANELS.dwg")]
        string BlockFileName { get; set; }

        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ИмяФайлаБлокаВидСзадиУГО, Name = "BackBlockFileName", Category = WireCommonLocalizationDictionary.ВидПанели_УГО_, EditorType = typeof(ShellViewDwgOpenEditor), DefaultValue = "19-PANELS.dwg")]
        string BackBlockFileName { get; set; }

        /// <summary>
        /// The offered values come from ViewValuesConverter, while the back-view name uses
        /// BackViewValuesConverter.
        /// </summary>
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ИмяБлокаУГОВидСпереди, Name = "BlockName", Category = WireCommonLocalizationDictionary.ВидПанели_УГО_, TypeConverter = typeof(ViewValuesConverter))]
        string BlockName { get; set; }

        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ИмяБлокаУГОВидСзади, Name = "BackBlockName", Category = WireCommonLocalizationDictionary.ВидПанели_УГО_, TypeConverter = typeof(BackViewValuesConverter))]
        string BackBlockName { get; set; }

        /// <summary>
        /// This matrix and the next are read-only and carry no grid attribute.
        /// </summary>
        SpaceItemMatrix3d BoardMatrix { get; }

        SpaceItemMatrix3d MountingTransformMatrix { get; }

        /// <summary>
        /// Get-only and labelled as a height in units.
        /// </summary>
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Высота_Units_, Category = PlatformLocalizationDictionary.ОбщиеСв)]
        int SlotSize { get; }
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Гл, Category = PlatformLocalizationDictionary.КонструктивнаяИнформация_)]
        double Depth { get; }

        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Производитель, Category = PlatformLocalizationDictionary.ЗаводскаяИнформация_)]
        string Manufacturer { get; }

        /// <summary>
        /// Shown in the grid under the field name Name and marked Main, although the member itself
        /// is called DbName.
        /// </summary>
        [DataFieldPrimitive(Name = "Name", Text = PlatformLocalizationDictionary.Zнч, Main = true, Category = PlatformLocalizationDictionary.ЗаводскаяИнформация_)]
        string DbName { get; }
    }
}
