/*
 * Represents a switch-type device in the drawing whose database record is DbElCSwitch. It hangs
 * off a feeder through an ElFiderSlave child and owns ElSwitchSection children, which supply its
 * ports and cable outputs. Feeder lookups feed the tooltip, the marking strings and the phase
 * threads, and the threads are cached until ClearPhaseThreads runs. TransformMatrix gives the 3D
 * position and rotations, and changing PlaneMountType rebuilds it through MountTransformService. A
 * small selector at the end returns the DbElSwitch record type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.IFaces;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Module;
using Prisarix.CAE.ObjectMount;
using Prisarix.Common;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Switches;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ObjectMount;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Settings;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Point3d = Prisarix.Utils.Point3d;

namespace Prisarix.Electrica
{
  /// <summary>
  /// The constructor sets both IsMaster and IsSlave, so the same object owns section ports and is
  /// also attached as a slave of a feeder.
  /// </summary>
  [DbMapType(typeof(DbElCSwitch))]
  [NoteTable(Text = ElsLocalizationDictionary.Switch)]
  [SpecTable(Text = ElsLocalizationDictionary.Switch, Category = WireCommonLocalizationDictionary.Switching)]
  [SpecTableSb(Text = ElsLocalizationDictionary.Switch, Category = WireCommonLocalizationDictionary.Switching)]
  [UgoType((int)ElDevices.CSwitch, Text = ElsLocalizationDictionary.CSwitch, Version = ElCSwitch.Version)]
  [EvosProductInstance(typeof(SimpleDbProductInstancePublisher))]
  public sealed class ElCSwitch : ScsVerticalCableObject, IElSwitcher, IAreaObject, IComplexOwnerProvider, IObjectView, IFiderMaster, IPortMaster, IPortMasterSlave, IPortArchitecture, IFiderObject, ISectionPortMaster, ISectionObject, IWireThreadObject, IPortSlave, IAutoRotateOnInstall, INotRotatableDuringInsert, IPlaneMountObject
  {
    private readonly IAcadNetService _acadNetService;
    private readonly ISettingsService _settingsService;
    private readonly IAcadLayerService _acadLayerService;
    /// <summary>
    /// Referenced by the UgoType attribute on the class.
    /// </summary>
    public const int Version = 20;
    [PropertyOrder(190)]
    [UgoProperty]
    [Property(Text = PlatformLocalizationDictionary.IncludeInSpec, Category = PlatformLocalizationDictionary.General)]
    public override bool IsSpec { get; set; } = true;
    /// <summary>
    /// Backing field for Label; the constructor assigns the same text again through the Label
    /// setter so that TitleName matches it.
    /// </summary>
    private string _label = LocalizationManager.GetLocalizedString(ElsLocalizationDictionary.Electricity);
    [Property(Text = PlatformLocalizationDictionary.NeedMakeMarking, Category = PlatformLocalizationDictionary.Design)]
    [PropertyOrder(110)]
    [UgoProperty(DefValue = true)]
    public override bool IsDoMarking { get; set; } = true;
    [PropertyOrder(120)]
    [UgoProperty]
    [Property(Text = PlatformLocalizationDictionary.Comment, Category = PlatformLocalizationDictionary.Design)]
    [SpecField(Text = PlatformLocalizationDictionary.Comment)]
    public override string Comment { get; set; } = LocalizationManager.GetLocalizedString(ElsLocalizationDictionary.Electricity);
    [UgoProperty]
    [PropertyOrder(210)]
    public AcadObjectTransform TransformMatrix { get; set; } = new AcadObjectTransform();
    /// <summary>
    /// Services come from CwPlatform.ResolveNotNull, so construction depends on them being
    /// registered. Label is set through its setter rather than the field so TitleName is filled as
    /// well.
    /// </summary>
    public ElCSwitch(IAcadNet net) : base(net)
    {
      _acadNetService = CwPlatform.ResolveNotNull<IAcadNetService>();
      _settingsService = CwPlatform.ResolveNotNull<ISettingsService>();
      _acadLayerService = CwPlatform.ResolveNotNull<IAcadLayerService>();
      Label = LocalizationManager.GetLocalizedString(ElsLocalizationDictionary.Electricity);
      IsMaster = true;
      IsSlave = true;
      IsRenamingContent = false;
    }
    [SpecField(Text = PlatformLocalizationDictionary.Type)]
    public DbElCSwitch Db => DbRef as DbElCSwitch;
    protected override IDbObject EmptyDbRef() => DbElCSwitch.EmptyObjRef;
    /// <summary>
    /// Builds the title line, the formatted type-name and mounting-height lines, then the feeder
    /// part, which is empty when no feeder is attached.
    /// </summary>
    protected override string GetTooltipString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(TitleName + "\n");
      sb.AppendFormat(LocalizationManager.GetLocalizedString(WireCommonLocalizationDictionary.Type), Db.DbName);
      sb.AppendLine();
      sb.AppendFormat(LocalizationManager.GetLocalizedString(WireCommonLocalizationDictionary.MountingHeight), MountingHeightMm);
      sb.Append(GetMasterTooltip());
      return sb.ToString();
    }
    /// <summary>
    /// With a feeder, the result is a newline, the localized header formatted with the feeder's
    /// main owner title, another newline, then the feeder title.
    /// </summary>
    private string GetMasterTooltip()
    {
      ElFider fider = GetFider();
      if (fider == null)
        return string.Empty;
      return string.Concat("\n" + string.Format(LocalizationManager.GetLocalizedString(ElsLocalizationDictionary.MasterBPHelpTipHeader), fider.MainOwner.TitleName) + "\n", fider.TitleName);
    }
    /// <summary>
    /// Null when there is no ElFiderSlave child, when it has no master, or when that master is not
    /// an ElFider.
    /// </summary>
    public ElFider GetFider() => (GetChild<ElFiderSlave>() as ElFiderSlave)?.Master as ElFider;
    ICaeFider IFiderObject.GetFider() => GetFider();
    List<IPort> IPortMaster.PortList => GetChildren<IPort, ElSwitchSection>();
    bool IPortMaster.IsDictate => false;
    bool IPortMaster.IsPortExpandable => true;
    /// <summary>
    /// Shows "X" when there is no feeder or its main owner is not an ILabeledObject.
    /// </summary>
    [Markable(WireCommonLocalizationDictionary.MarkBoardPosition)]
    [NoteField(Text = WireCommonLocalizationDictionary.MarkBoardPosition)]
    public string MarkBoardPosition => GetFider()?.MainOwner is ILabeledObject labeled ? labeled.Marking : "X";
    [Markable(WireCommonLocalizationDictionary.GroupNumberForMarking)]
    [NoteField(Text = WireCommonLocalizationDictionary.GroupNumberForMarking)]
    public string MarkGroupNumber => GetFider() is ElFider fider ? fider.GroupNumber : "X";
    /// <summary>
    /// These two fall back to the localized NotAssigned text when no feeder is attached or its
    /// value is null.
    /// </summary>
    [Markable(WireCommonLocalizationDictionary.GroupInedxForMarking)]
    [NoteField(Text = WireCommonLocalizationDictionary.GroupInedxForMarking)]
    public string MarkGroupLabel => GetFider()?.Label ?? LocalizationManager.GetLocalizedString(WireCommonLocalizationDictionary.NotAssigned);
    [Markable(WireCommonLocalizationDictionary.GroupNameForMarking)]
    [NoteField(Text = WireCommonLocalizationDictionary.GroupNameForMarking)]
    public string MarkGroupName => GetFider()?.UserDescription ?? LocalizationManager.GetLocalizedString(WireCommonLocalizationDictionary.NotAssigned);
    [Markable(WireCommonLocalizationDictionary.NumberInGroupMarking)]
    [NoteField(Text = WireCommonLocalizationDictionary.NumberInGroupMarking)]
    public string NumberInGroup
    {
      get
      {
        var master = GetFider();
        if (master == null)
          return LocalizationManager.GetLocalizedString(WireCommonLocalizationDictionary.NotAssigned);
        // The feeder ranks this object only among its slaves of the same runtime type, and -1
        // means it was not found. The index is shown 1-based, so index 0 becomes "1".
        var index = master.GetSlaveTypeIndex(GetType(), this);
        return index == -1 ? LocalizationManager.GetLocalizedString(WireCommonLocalizationDictionary.NotAssigned) : (index + 1).ToString();
      }
    }
    [Markable(ElsLocalizationDictionary.SwitchSection)]
    [NoteField(Text = ElsLocalizationDictionary.SwitchSectionsAbbrNoteField)]
    public string SwitchSectionsNote
    {
      // Joins the section markings with commas, so sections marked "A" and "B" give "A,B". With no
      // sections the result is an empty string.
      get
      {
        var sectionList = GetChildren<ElSwitchSection>();
        var result = string.Empty;
        foreach (var item in sectionList)
        {
          if (!result.IsEmpty())
            result += ",";
          result += item.Marking;
        }
        return result;
      }
    }
    [PropertyOrder(110)]
    [UgoProperty]
    [Property(Text = PlatformLocalizationDictionary.Type, HasResetMenuItem = true, ReadOnly = false, Category = PlatformLocalizationDictionary.General)]
    [PropPageButton(Text = PlatformLocalizationDictionary.Type, Icon = Images.DbSelect, HandlerType = typeof(DbIdEditorButtonHandler))]
    [RefreshProperties(RefreshProperties.All)]
    [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(DbIdConverterWithSelector<CSwitchDbIdSelector>))]
    public override int DbId { get; set; }
    /// <summary>
    /// The runtime type of DbElCSwitch.EmptyObjRef, taken through EmptyDbRef.
    /// </summary>
    public Type DbIdType => EmptyDbRef().GetType();
    protected override int GetDbId() => DbId;
    public override string Category => LocalizationManager.Localize(ElsLocalizationDictionary.SwitchCategory);
    Enum IPortSlave.Image => ElectricaImages.Connected;
    /// <summary>
    /// Green when a feeder master is attached, magenta otherwise.
    /// </summary>
    CwColor IPortSlave.TextColor => HasMasterObj ? CwColors.Green : CwColors.Magenta;
    private bool HasMasterObj
    {
      get
      {
        // True only when an ElFiderSlave child exists and its Master is set.
        var fiderSlave = GetChild<ElFiderSlave>();
        if (fiderSlave == null)
          return false;
        return fiderSlave.Master != null;
      }
    }
    [PropertyOrder(100)]
    [UgoProperty]
    [Property(Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.Design)]
    [SpecField(Text = PlatformLocalizationDictionary.Name)]
    public override string Label
    {
      get => _label;
      // Every assignment also overwrites TitleName, so the title always follows the name.
      set
      {
        _label = value;
        TitleName = value;
      }
    }
    public ElSwitchSection GetSwitchSection() => (GetChild<ElSectionSlave>() as ElSectionSlave)?.Master as ElSwitchSection;
    /// <summary>
    /// Prefers the section reached through the ElSectionSlave child. Otherwise it takes the first
    /// ElSwitchSection among the SlaveList reference objects, and returns null if there is none.
    /// </summary>
    public ElSwitchSection GetConnectedElCSwitch()
    {
      var result = GetSwitchSection();
      if (result == null)
        result = SlaveList.Select(s => s.RefObject).OfType<ElSwitchSection>().FirstOrDefault();
      return result;
    }
    private ElFider GetMasterFider() => (GetChild<ElFiderSlave>() as ElFiderSlave)?.Master as ElFider;
    /// <summary>
    /// Cache for RequiredPhaseThreads; null means not yet computed.
    /// </summary>
    private List<ElPhaseThread> PhaseThreads { get; set; }
    void IWireThreadObject.ClearPhaseThreads() => PhaseThreads = null;
    List<ElPhaseThread> IWireThreadObject.RequiredPhaseThreads
    {
      // A cached list is returned as is. The lists returned by the early exits below are not
      // stored, so those cases are worked out again on each call.
      get
      {
        if (PhaseThreads != null)
          return PhaseThreads;
        var result = new List<ElPhaseThread>();
        // The owner id starts as the section's id and falls back to the feeder's id.
        var masterOwnerAcId = GlobalId.Null;
        var ss = GetSwitchSection();
        if (ss != null)
          masterOwnerAcId = ss.AcId;

        var fider = GetMasterFider();
        // With no feeder the result is empty.
        if (fider == null)
          return result;

        if (masterOwnerAcId.IsNull)
          masterOwnerAcId = fider.AcId;
        if (masterOwnerAcId.IsNull)
          return result;

        var wireSlave = GetChild<ScsCableSlave>();
        var masterObjAcId = GlobalId.Null;
        // With a cable master attached, its id becomes the object id. Without a section, the cable
        // master's parent also replaces the owner id.
        if (wireSlave?.Master != null)
        {
          if (ss == null)
            masterOwnerAcId = wireSlave.Master.ParentObject.AcId;
          masterObjAcId = wireSlave.Master.AcId;
        }

        // When the feeder's phase is NotSet the list stays empty, but it is still cached. Without
        // a section one thread is added; with a section two threads are added, numbered 1 and 2.
        if (fider.PhaseVal != ElPhaseEnum.NotSet)
        {
          if (ss == null)
            result.Add(new ElPhaseThread(masterOwnerAcId, masterObjAcId, ThreadTypeConverter.GetThreadType(fider.PhaseVal)));
          else
          {
            result.Add(new ElPhaseThread(masterOwnerAcId, masterObjAcId, ThreadTypeConverter.GetThreadType(fider.PhaseVal), 1));
            result.Add(new ElPhaseThread(masterOwnerAcId, masterObjAcId, ThreadTypeConverter.GetThreadType(fider.PhaseVal), 2));
          }
        }

        // Later changes to the feeder, section or cable are not seen until ClearPhaseThreads
        // resets the cache.
        PhaseThreads = result;
        return result;
      }
    }
    public override bool IsSingleOut => false;
    /// <summary>
    /// One entry per switch section, in SwitchSections order, each being that section's ScsCableOut
    /// child.
    /// </summary>
    public override List<ScsCableOut> CabelOuts
    {
      get
      {
        var result = new List<ScsCableOut>();
        foreach (var cSwitch in SwitchSections)
        {
          result.Add(cSwitch.GetChild<ScsCableOut>());
        }
        return result;
      }
    }
    public List<ElSwitchSection> SwitchSections => GetChildren<ElSwitchSection>();
    public override Type PersonalUtilityType => typeof(ElSocketUtilitySet);
    [UgoProperty(DefValue = -1)]
    public int RoomIndexOrder { get; set; }
    /// <summary>
    /// Stored in RoomIndexOrder, whose UgoProperty default is -1.
    /// </summary>
    public override int RoomIndex
    {
      get { return RoomIndexOrder; }
      set { RoomIndexOrder = value; }
    }
    /// <summary>
    /// Without a database record there is nothing to draw. Otherwise a single box is placed with
    /// its point at half the height, so a height of 80 puts it at z 40.
    /// </summary>
    protected override List<IViewPart> GetGraphicDefaultViewParts()
    {
      var viewParts = new List<IViewPart>();
      if (Db == null)
        return viewParts;
      viewParts.Add(new BoxViewPart(new Point3d.Point3d(0, 0, Db.DbHeight / 2), Db.DbWidth, Db.DbDepth, Db.DbHeight));
      return viewParts;
    }
    #region IAutoRotateOnInstall

    public bool IsAutoRotate => true;

    #endregion
    #region IPlaneMountObject

    [UgoProperty]
    [Property(Text = CadToolwareLocalizationDictionary.PlaneMountType, Category = CadToolwareLocalizationDictionary.InstallingInPlate)]
    [PropertyOrder(200)]
    public ObjectMountType PlaneMountType
    {
      get => _planeMountType;
      set
      {
        // The transform is recalculated only outside deserialization and only when the value
        // actually changes, so loading a saved value does not move the object.
        var needRecalc = !SerializationInProgress && _planeMountType != value;
        _planeMountType = value;
        if (needRecalc)
          RecalcTransform();
      }
    }
    /// <summary>
    /// A new MountTransformService is built on each call from HorizontalTraceResolver and the net
    /// service, and it updates this object.
    /// </summary>
    private void RecalcTransform()
    {
      var svc = new MountTransformService(HorizontalTraceResolver, _acadNetService);
      svc.ProcessObject(this);
    }
    private ObjectMountType _planeMountType;
    #endregion
    #region IGraphic3DObject
    /// <summary>
    /// Position and the three rotations below all come from TransformMatrix. Its angles are
    /// converted with ToRadians before they are returned.
    /// </summary>
    public override Point3d.Point3d Get3DObjectPosition()
    {
      return new Point3d.Point3d(TransformMatrix.X, TransformMatrix.Y, TransformMatrix.Z);
    }
    protected override double Get3DAlphaRotation()
    {
      return TransformMatrix.AlphaAngle.ToRadians();
    }
    protected override double Get3DBetaRotation()
    {
      return TransformMatrix.BetaAngle.ToRadians();
    }
    protected override double Get3DGammaRotation()
    {
      return TransformMatrix.GammaAngle.ToRadians();
    }
    #endregion
  }
  /// <summary>
  /// Returns the runtime type of DbElSwitch.EmptyObjRef. ElCSwitch itself uses CSwitchDbIdSelector
  /// in its DbId converter.
  /// </summary>
  public class SwitchDbIdSelector : IObjectTypeSelector
  {
    /// <inheritdoc />
    public Type SelectType() => DbElSwitch.EmptyObjRef.GetType();
  }
}
