using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Enums;
using static Prisarix.OPS.Localization.OpsDeviceSpecLocalizationDictionary;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using System.Collections.Generic;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells;

/// <summary>
/// Enclosure that appears in both the notes table and the specification table, and can be stretched
/// in the drawing.
/// </summary>
[NoteTable(Text = shell_name)]
[SpecTable(Text = shell_name, Category = CategoryType.SpecFrames)]
public interface IOpsShell : IOpsDevice, IStretchObject, IFidersShell
{
    /// <summary>
    /// Redeclared with new so the catalog field shown in the specification is the enclosure record.
    /// </summary>
    [SpecField(Text = catalog_name)]
    new DbOpsShell Db { get; }
    
    /// <summary>
    /// Горизонтальное растояние между корпусом и оборудоыанием.
    /// </summary>
    [Property(Text = horizontal_spacing_equipment, Category = CategoryType.Common,
        Application =  new []{ ApplicationTypeEnum.Design })]
    int HorizontalLimitBetweenShellAndDevice { get; set; }

    /// <summary>
    /// Вертикальное растояние между корпусом и оборудоыанием.
    /// </summary>
    [Property(Text = vertical_spacing_equipment, Category = CategoryType.Common,
         Application = new[] { ApplicationTypeEnum.Design })]
    int VerticalLimitBetweenShellAndDevice { get; set; }
    
    /// <summary> 
    /// Горизонтальное растояние между оборудоыанием/корпусами.
    /// </summary>
    [Property(Text = horizontal_spacing_between_equipment, Category = CategoryType.Common,
        Application = new[] { ApplicationTypeEnum.Design })]
    int HorizontalLimitBetweenDevices { get; set; }

    /// <summary>
    /// Вертикальное растояние между оборудоыанием/корпусами.
    /// </summary>
    [Property(Text = vertical_spacing_between_equipment, Category = CategoryType.Common,
        Application = new[] { ApplicationTypeEnum.Design })]
    int VerticalLimitBetweenDevices { get; set; }

    /// <summary>
    /// Длина кабеля внутри корпуса.
    /// </summary>
    [Property(Text = cable_length_in_shell, Category = CategoryType.Common,
        Application = new[] { ApplicationTypeEnum.Design })]
    double CableLengthInsideShell { get; set; }

    /// <summary>
    /// Метод возвращает коллекцию подключенного оборудования.
    /// </summary>
    List<IOpsDevice> GetEquipment();

    /// <summary>
    /// Обозначения подключенного оборудования.
    /// </summary>
    [NoteField(Text = connected_devices)]
    List<string> EquipmentLabel { get; }

    /// <summary>
    /// Used as a marking label and, unlike the other labels on these devices, it can also be set.
    /// </summary>
    [Markable(shell_number_name)]
    string ShellNumber { get; set; }   

    /// <summary>
    /// The shell's label: one value both as an alarm device and as a feeder shell.
    /// </summary>
    new string Label { get; set; }
}
