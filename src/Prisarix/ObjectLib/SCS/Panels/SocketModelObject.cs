/*
 * Carries one panel socket as a building-model object: port and cord data copied from the attached
 * port, the slot number that doubles as the object's sub-id, and IFC name, description and type.
 * Each Property attribute gives a value a localized text and category, some also marked ReadOnly.
 * IfcName and IfcDescription return values given at initialization first and otherwise fall back
 * to RefToDb when it is a DbScsPortObject. The class attributes mark it IFC-exportable under the
 * SocketPortType text and name SocketModelObjectPublisher as its Evos product-instance publisher.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Interfaces;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.Data;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.SCS.Panels;

[IfcExportableObject
(
    Text = ObjectLibScsLocalizationDictionary.SocketPortType
)]

[EvosProductInstance(typeof(SocketModelObjectPublisher))]

public sealed class SocketModelObject : IRefToDbWithGraphicProviderObject, IIfcObjectDataProvider,
    IBuildingModelObjectSubId
{
    public IDbObject? EmptyDbRef { get; init; }

    /// <summary>
    /// Set by the generator only for assembled panels, to the socket wrapper's LinkedDbObject; it
    /// is the only source for the Ifc name and description fallbacks.
    /// </summary>
    public IDbObject? RefToDb { get; init; }

    public Type? Type { get; init; }

    [Property
    (
        Text = ObjectLibScsLocalizationDictionary.SlotNumber,
        Category = ObjectLibScsLocalizationDictionary.Socket,
        ReadOnly = true
    )]
    public int SlotNumber { get; set; }

    /// <summary>
    /// Explicit interface implementation, so SubId is reachable only through
    /// IBuildingModelObjectSubId and always equals SlotNumber.
    /// </summary>
    int IBuildingModelObjectSubId.SubId => SlotNumber;

    [Property(Text = ObjectLibScsLocalizationDictionary.PortMark, Category = PlatformLocalizationDictionary.PortCategory)]
    public string? PortMark { get; set; }

    [Property(Text = ObjectLibScsLocalizationDictionary.PortName, Category = PlatformLocalizationDictionary.PortCategory)]
    public string? PortName { get; set; }

    [Property(Text = ObjectLibScsLocalizationDictionary.PortType, Category = PlatformLocalizationDictionary.PortCategory, ReadOnly = true)]
    public ScsPortType PortType { get; set; }

    [Property(Text = ObjectLibScsLocalizationDictionary.PraPortPurpose, Category = PlatformLocalizationDictionary.PortCategory, ReadOnly = true)]
    public ScsPortPourposeEnum? PortPourpose { get; set; }

    [Property(Text = ObjectLibScsLocalizationDictionary.PortUsing, Category = PlatformLocalizationDictionary.PortCategory, ReadOnly = true)]
    public string? PortUsing { get; set; }

    [Property(Text = ObjectLibScsLocalizationDictionary.Mask, Category = PlatformLocalizationDictionary.PortCategory, ReadOnly = true)]
    public string? Mask { get; set; }

    [Property(Text = WireCommonLocalizationDictionary.CableName, Category = WireCommonLocalizationDictionary.Cord,
        ReadOnly = true)]
    public string? CableName { get; set; }

    [Property(Text = WireCommonLocalizationDictionary.CordMark, Category = WireCommonLocalizationDictionary.Cord)]
    public string? CordMark { get; set; }

    [Property(Text = ObjectLibScsLocalizationDictionary.CordMarkFull, Category = WireCommonLocalizationDictionary.Cord)]
    public string? CordMarkFull { get; set; }

    [Property(Text = ObjectLibScsLocalizationDictionary.CabelLengthInMeters, Category = WireCommonLocalizationDictionary.Cord)]
    public string? CableLengthInMeters { get; set; }

    /// <summary>
    /// Stays 0 when the socket has no attached port, as do MasterShellId and MasterPanelId.
    /// </summary>
    [Property(Text = ObjectLibScsLocalizationDictionary.AddCabelLength, Category = WireCommonLocalizationDictionary.Cord)]
    public double AddCableLength { get; set; }

    [Property(Text = ObjectLibScsLocalizationDictionary.RealCabelLength, Category = WireCommonLocalizationDictionary.Cord)]
    public string? RealCableLengthInMeters { get; set; }

    [Property(Text = ObjectLibScsLocalizationDictionary.UsingPairs, Category = WireCommonLocalizationDictionary.Cord, ReadOnly = true)]
    public string? UsingPairs { get; set; }

    [Property(Text = ObjectLibScsLocalizationDictionary.MasterShell,
        Category = ObjectLibScsLocalizationDictionary.ObjectPropertyMasterObjectCategory, ReadOnly = true)]
    public string? MasterShellName { get; set; }

    [Property(Text = ObjectLibScsLocalizationDictionary.MasterPanel,
        Category = ObjectLibScsLocalizationDictionary.ObjectPropertyMasterObjectCategory, ReadOnly = true)]
    public string? MasterPanelName { get; set; }

    [Property(Text = WireCommonLocalizationDictionary.MasterPanelMarkName,
        Category = ObjectLibScsLocalizationDictionary.ObjectPropertyMasterObjectCategory, ReadOnly = true)]
    public string? MasterPanelMarkName { get; set; }

    [Property(Text = ObjectLibScsLocalizationDictionary.MasterShellId,
        Category = ObjectLibScsLocalizationDictionary.ObjectPropertyMasterObjectCategory, ReadOnly = true)]
    public int MasterShellId { get; set; }

    [Property(Text = ObjectLibScsLocalizationDictionary.MultiLetterCode,
        Category = ObjectLibScsLocalizationDictionary.ObjectPropertyMasterObjectCategory)]
    public string? MultiLetterCode { get; set; }

    [Property(Text = ObjectLibScsLocalizationDictionary.MasterShellNumber,
        Category = ObjectLibScsLocalizationDictionary.ObjectPropertyMasterObjectCategory, ReadOnly = true)]
    public string? MasterShellNumber { get; set; }

    [Property(Text = ObjectLibScsLocalizationDictionary.MasterPanelId,
        Category = ObjectLibScsLocalizationDictionary.ObjectPropertyMasterObjectCategory, ReadOnly = true)]
    public int MasterPanelId { get; set; }

    [Property(Text = ObjectLibScsLocalizationDictionary.MasterPort,
        Category = ObjectLibScsLocalizationDictionary.ObjectPropertyMasterObjectCategory, ReadOnly = true)]
    public string? MasterPort { get; set; }

    public string? IfcName
    {
        // A value given at initialization wins; otherwise DbName of RefToDb when that is a
        // DbScsPortObject, else null. Pre-assembled sockets therefore show the localized text,
        // assembled ones the port Db name.
        get => _ifcName ?? (RefToDb as DbScsPortObject)?.DbName;
        init => _ifcName = value;
    }

    public string? IfcDescription
    {
        get
        {
            // Any non-null value given at initialization is returned as is, even an empty string.
            if (_ifcDescription is not null) return _ifcDescription;

            if (RefToDb is not DbScsPortObject obj) return null;

            // An empty or null DbDescription falls back to DbName, so a port object with no
            // description still gets a text.
            return string.IsNullOrEmpty(obj.DbDescription) ? obj.DbName : obj.DbDescription;
        }
        init => _ifcDescription = value;
    }

    /// <summary>
    /// No fallback: null unless set at initialization, which the generator does only for
    /// pre-assembled sockets.
    /// </summary>
    public string? IfcObjectType { get; init; }

    /// <summary>
    /// Filled by the generator only for pre-assembled sockets, from the slot's item.
    /// </summary>
    public IDbGraphicProvider? GraphicProvider { get; init; }


    /// <summary>
    /// Written only through the init accessors of IfcDescription and IfcName, so each is fixed once
    /// the object is built.
    /// </summary>
    private readonly string? _ifcDescription;
    private readonly string? _ifcName;
}
