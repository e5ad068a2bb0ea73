using Prisarix.CAE.Db.Space;
using Prisarix.Data;
using Prisarix.Graphic.Db;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Catalogue record of a controller (control panel of a system): its kind, the slots it offers, the
/// blocks that draw it and whether it feeds consumers over Ethernet.
/// </summary>
[DataType(Name = "DbOpsController", Text = ObjectLibOpsLocalizationDictionary.Controller)]
[ItemSerializable]
public class DbOpsController : DbOpsControlDevice
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Kind of controller.
    /// </summary>
    [DataFieldPrimitive(Name = "DbControllerType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public OpsControllerTypeEnum DbControllerType { get; set; }

    /// <summary>
    /// Number of module slots of the controller.
    /// </summary>
    [DataFieldPrimitive(Name = "SlotSize", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(201)]
    public int SlotSize { get; set; }

    /// <summary>
    /// File of the block that draws the front of the controller.
    /// </summary>
    [DataFieldPrimitive(Name = "BlockFileName", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(202)]
    public string BlockFileName { get; set; } = string.Empty;

    /// <summary>
    /// Name of the block that draws the front of the controller.
    /// </summary>
    [DataFieldPrimitive(Name = "BlockName", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(203)]
    public string BlockName { get; set; } = string.Empty;

    /// <summary>
    /// File of the block that draws the back of the controller.
    /// </summary>
    [DataFieldPrimitive(Name = "BackBlockFileName", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(204)]
    public string BackBlockFileName { get; set; } = string.Empty;

    /// <summary>
    /// Name of the block that draws the back of the controller.
    /// </summary>
    [DataFieldPrimitive(Name = "BackBlockName", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(205)]
    public string BackBlockName { get; set; } = string.Empty;

    /// <summary>
    /// True when the controller can feed consumers over Ethernet (PoE).
    /// </summary>
    [DataFieldPrimitive(Name = "IsPoeAvailable", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(206)]
    public bool IsPoeAvailable { get; set; }

    /// <summary>
    /// True when the controller itself is fed over Ethernet (PoE).
    /// </summary>
    [DataFieldPrimitive(Name = "IsConsumerPoE", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(207)]
    public bool IsConsumerPoE { get; set; }

    /// <summary>
    /// Power the controller takes over Ethernet (PoE), W.
    /// </summary>
    [DataFieldPrimitive(Name = "ConsumerPoePower", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(208)]
    public double ConsumerPoePower { get; set; }

    /// <summary>
    /// How the controller is installed (desktop, stand, on a wall stand).
    /// </summary>
    [DataFieldPrimitive(Name = "InstallationType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(209)]
    public DeviceInstallationType InstallationType { get; set; }

    /// <summary>
    /// Name of the kind of a controller that none of the listed kinds fits.
    /// </summary>
    [DataFieldPrimitive(Name = "DbOtherControllerType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(210)]
    public string DbOtherControllerType { get; set; } = string.Empty;

    /// <summary>
    /// Series of the controller.
    /// </summary>
    [DataFieldPrimitive(Name = "Series", Text = PlatformLocalizationDictionary.Series, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(211)]
    public string DbSeries { get; set; } = string.Empty;

    /// <summary>
    /// Classifier code of the controller.
    /// </summary>
    [DataFieldPrimitive(Name = "DbClassificatorCode", Text = PlatformLocalizationDictionary.Classificator, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(212)]
    public string DbClassificatorCode { get; set; } = string.Empty;

    /// <summary>
    /// Article (catalogue code) of the controller.
    /// </summary>
    [DataFieldPrimitive(Name = "DbCode", Text = PlatformLocalizationDictionary.Article, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(213)]
    public string DbCode { get; set; } = string.Empty;

    /// <summary>
    /// Code of the controller in the supplier's trade catalogue.
    /// </summary>
    [DataFieldPrimitive(Name = "EtmCode", Text = PlatformLocalizationDictionary.EtmCode, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(214)]
    public string EtmCode { get; set; } = string.Empty;

    /// <summary>
    /// Web page of the controller.
    /// </summary>
    [DataFieldPrimitive(Name = "Url", Text = PlatformLocalizationDictionary.WebLinkName, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(215)]
    public string Url { get; set; } = string.Empty;

    /// <summary>
    /// Mass of the controller, kg.
    /// </summary>
    [DataFieldPrimitive(Name = "Mass", Text = PlatformLocalizationDictionary.Mass, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(216)]
    public string Mass { get; set; } = string.Empty;

    /// <summary>
    /// Detail drawing or 3D model of the controller.
    /// </summary>
    [DataFieldParent(Text = PlatformLocalizationDictionary.Деталировка, Category = PlatformLocalizationDictionary.General, HasResetMenuItem = true)]
    [PropertyOrder(217)]
    public DbGraphic DbGraphicRef { get; set; }

    /// <summary>
    /// Picture of the controller.
    /// </summary>
    [DataFieldParent(Text = PlatformLocalizationDictionary.Image, Category = PlatformLocalizationDictionary.General, MainImage = true, HasResetMenuItem = true)]
    [PropertyOrder(218)]
    public DbImages DbImageRef { get; set; }

    /// <summary>
    /// Number of input (LAN) ports of a controller that is a switch; commutation panels of a rack are
    /// counted from it.
    /// </summary>
    [DataFieldPrimitive(Name = "InletCountIn", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(219)]
    public int InletCountIn { get; set; }

    /// <summary>
    /// Transformation of the controller when it is mounted into a rack or cabinet.
    /// </summary>
    public SpaceItemMatrix3d MountingTransformMatrix { get; } = new();

    /// <summary>
    /// Serialized form of the mounting matrix; the setter parses into the existing matrix, so whoever
    /// holds the matrix sees the stored values.
    /// </summary>
    [DataFieldPrimitive(Name = "UnitMatrixStrData", Category = PlatformLocalizationDictionary.General, Visible = false)]
    public string UnitMatrixStrData
    {
        get => MountingTransformMatrix.ToStringData();
        set => MountingTransformMatrix.SetFromString(value);
    }

    /// <summary>
    /// Name of the controller; the same as DbName.
    /// </summary>
    public string Name => DbName;

    /// <summary>
    /// Description of the controller; the same as DbDescription.
    /// </summary>
    public string Description => DbDescription;

    /// <summary>
    /// Depth of the controller, mm; the same as DbDepth.
    /// </summary>
    public double Depth => DbDepth;
}
