/*
 * Models a lighting fixture as an electrical consumer backed by a DbElLighting record, which
 * supplies its dimensions, power, lamp data and names. It feeds load calculations through
 * GetConsumerData and adds lamps to specifications. Note text comes from the chain of switch
 * sections it is connected to. The alpha, beta and gamma angles are shared state: they drive the
 * UGO rotation, the stored optic axis, the 2D/3D view parts and the building-model axes.
 * BindAlphaToUgoOrientation decides whether alpha is read from the UGO rotation or from
 * AlphaAngle. IsGenerateModelObject is raised only while GenerateModelObjects runs, and while it
 * is set the 3D rotation getters return zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Text;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.SP130;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SP130;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Forms;
using Prisarix.Toolware;
using Prisarix.Utils;

using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using Prisarix.Extensions;
using IContainer = Prisarix.Platform.Platform.IContainer;
using LocalizationDictionary = Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.Electrica
{
  [DbMapType(typeof(DbElLighting))]
  [NoteTable(Text = WireCommonLocalizationDictionary.Lighting)]
  [SpecTable(Text = WireCommonLocalizationDictionary.Lighting, Category = ElsLocalizationDictionary.ELECTRO_CONSUMERS)]
  [SpecTableSb(Text = WireCommonLocalizationDictionary.Lighting, Category = ElsLocalizationDictionary.ELECTRO_CONSUMERS)]
  [UgoType(
    (int)ElDevices.Lighting,
    Text = ElsLocalizationDictionary.ELECTRO_LIGHTING,
    Version = Version
    )]
  [PropertyGridMenuProvider(typeof(ElLightingMenu))]
  [CategoryOrders(LocalizationDictionary.Additional, 1, LocalizationDictionary.SPECIAL, 2, ElsLocalizationDictionary.DISTRIBUTION_BOARD_MAIN_GROUP, 3, ElsLocalizationDictionary.LightingParams, 4, LocalizationDictionary.Special, 5)]

  [EvosProductInstance(typeof(SimpleDbProductInstancePublisher))]
  public sealed class ElLighting : ElConsumer, IStretchObject, IComplexPartConsumer, IElLighting
  {
    public const string SchemaUgoName = @"SCHEMA_LIGHTING_CONSUMER";
    /// <summary>
    /// Fallback edge length used by GetAdditionalGraphics when a box dimension is within 1e-5 of
    /// zero, so the axis lines still get a visible length.
    /// </summary>
    private const double DefaultUgoBoxSize = 500.0;
    /// <summary>
    /// Passed to the UgoType attribute above, so the registered UGO type version is this constant.
    /// </summary>
    public const int Version = 27;
    [SpecField(Text = LocalizationDictionary.GENERIC_DB)]
    public DbElLighting Db
    {
      // The as-cast yields null when DbRef holds another record type; BoxSize tests for that,
      // while the other members read Db directly.
      get { return DbRef as DbElLighting; }
    }

    /// <summary>
    /// The empty placeholder record; DbIdType takes its runtime type from this object.
    /// </summary>
    protected override IDbObject EmptyDbRef()
    {
      return DbElLighting.EmptyObjRef;
    }

    [PropertyOrder(190)]
    [UgoProperty]
    [Property(Text = LocalizationDictionary.EXECUTION, Category = LocalizationDictionary.SPECIAL)]
    public override bool IsSpec { get; set; } = true;

    [UgoProperty(DefValue = true)]
    [Obsolete]
    public bool IsStretchPrp { get; set; } = true;

    [UgoProperty(DefValue = true)]
    [PropertyOrder(102)]
    [Property(Text = ElsLocalizationDictionary.BIND_ALPHA_TO_UGO_ORIENTATION, Category = ElsLocalizationDictionary.LightingParams, Description = ElsLocalizationDictionary.BIND_ALPHA_TO_UGO_ORIENTATION)]
    public bool BindAlphaToUgoOrientation { get; set; } = true;

    /// <summary>
    /// ActualPoleCount does not read this property and reports one pole.
    /// </summary>
    public PhaseCountEnum PoleCount { get; set; } = PhaseCountEnum.UsingTwoPoles;

    /// <summary>
    /// Label and Comment both start as the localized lighting name.
    /// </summary>
    public ElLighting(IAcadNet net, IContainer container) : base(net, container)
    {
      Label = WireCommonLocalizationDictionary.LIGHTING.GetLocalizedString();
      Comment = WireCommonLocalizationDictionary.LIGHTING.GetLocalizedString();
    }

    public ElLighting(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>())
    {

    }

    [PropertyOrder(120)]
    [UgoProperty]
    [Property(Text = LocalizationDictionary.NOTE, Category = LocalizationDictionary.Additional)]
    [SpecField(Text = LocalizationDictionary.NOTE)]
    public override string Comment { get; set; }

    /// <summary>
    /// The tooltip has the title on its own line, then the DB name line, then the mounting height,
    /// with the master tooltip text appended directly after it.
    /// </summary>
    protected override string GetTooltipString()
    {
      var sb = new StringBuilder();
      sb.AppendLine(TitleName);
      sb.AppendFormat(WireCommonLocalizationDictionary.CHARACTERISTIC_DB.GetLocalizedString(), Db.DbName);
      sb.AppendLine();
      sb.AppendFormat(WireCommonLocalizationDictionary.CHARACTERISTIC_LAMP_HEIGHT.GetLocalizedString(), MountingHeightMm);
      sb.Append(GetMasterTooltip());
      return sb.ToString();
    }

    /// <summary>
    /// A static grouping shared by every instance; CountInRoom asks it how many lighting objects
    /// lie in the same room contour for the current NotePatternItem.
    /// </summary>
    private static readonly ContourNoteGrouping<ElLighting, RoomContour> ContourNoteGrouping = new ContourNoteGrouping<ElLighting, RoomContour>();
    [NoteField(Text = ElsLocalizationDictionary.LIGHTING_COUNT_IN_ROOM, Category = Kit.Localization.KitLocalizationDictionary.GENERAL)]
    public int CountInRoom
    {
      get { return ContourNoteGrouping.CountInContour(this, NotePatternItem); }
    }

    public Studio.NoteCore.INotePatternItem NotePatternItem { get; set; }

    [Markable(ElsLocalizationDictionary.TA_PHASE)]
    [NoteField(Text = ElsLocalizationDictionary.TA_PHASE_NOTE)]
    public string SwitchPosition
    {
      // Gives the markings of the labeled owners of each connected switch section, joined with ",
      // "; with no sections the result is an empty string.
      get
      {
        var elSwitchSections = GetConnectedSwitchSections();
        if (elSwitchSections == null) return "-";
        var names = elSwitchSections.Select(section => section.MainAcadNodeOwner)
          .OfType<ILabeledObject>()
          .Select(labeledObject => labeledObject.Marking).ToList();
        return string.Join(", ", names);
      }
    }

    [Markable(ElsLocalizationDictionary.MARKING_SWITCHES)]
    [NoteField(Text = ElsLocalizationDictionary.MARKING_SWITCHES_NOTE)]
    public string SwitchNote
    {
      get
      {
        var elSwitchSections = GetConnectedSwitchSections();
        if (elSwitchSections == null) return "-";
        var list = elSwitchSections.Select(section => section.Marking);
        return string.Join(", ", list);
      }
    }

    /// <summary>
    /// Starts at the master of this object's ElSectionSlave child and follows each section's
    /// ElCSwitch to the switch it connects to. The walk stops on null or on the first repeated
    /// section, so a cycle A→B→A yields [A, B] instead of looping.
    /// </summary>
    private List<ElSwitchSection> GetConnectedSwitchSections()
    {
      var list = new List<ElSwitchSection>();
      var elSwitchSection = GetElSwitchSection();
      while (elSwitchSection != null)
      {
        if (list.Contains(elSwitchSection)) return list;
        list.Add(elSwitchSection);
        elSwitchSection = GetElSwitchSection(elSwitchSection);
      }

      return list;
    }

    private ElSwitchSection GetElSwitchSection()
    {
      // Null when there is no ElSectionSlave child or when its master is not an ElSwitchSection.
      return GetChild<ElSectionSlave>()?.Master as ElSwitchSection;
    }

    private ElSwitchSection GetElSwitchSection(ElSwitchSection baseSection)
    {
      // Null when the section's owner is not an ElCSwitch, which ends the walk in
      // GetConnectedSwitchSections.
      return (baseSection.MainAcadNodeOwner as ElCSwitch)?.GetConnectedElCSwitch();
    }

    public override Enum Image
    {
      get { return ElectricaImages.Lighting; }
    }

    #region Расчёт
    List<IConsumerData> IComplexPartConsumer.GetComplexConsumerData()
    {
      // When this fixture belongs to an ElComplexLighting, the whole complex's data is reported
      // instead of this part's own data.
      var elLighting = MainOwner as ElComplexLighting;
      return elLighting == null? GetConsumerData() : elLighting.GetConsumerData();
    }
    object IComplexPartConsumer.GetComplexObject()
    {
      // The cast to object gives both branches of the conditional a common type.
      return MainOwner is ElComplexLighting ? (object)MainOwner : (IAcadObject)this;
    }
    public override List<IConsumerData> GetConsumerData()
    {
      // Group and RTM state are refreshed first, because the GxlGroup check and
      // GxlSetter.IsRtmCalculation below read them.
      UpdateConsumerGxAndRtm();

      var list = new List<IConsumerData>();

      if (GxlGroup == null) return list;

      // Nominal power is divided by 1000 before use, e.g. 36 becomes 0.036.
      var elConsumerData = InitConsumerData(Db.NominalPower / 1000.0, Db.PowerCoef);
      elConsumerData.Text = string.Format(ElsLocalizationDictionary.LIGHTING_INSTANCE_OBJECT_NOTE_STANDARD.GetLocalizedString(), Db.DbName);

      // Outside an RTM calculation the category comes from the group, and the group's cos phi
      // replaces the default only when UseCos is set. During RTM the category is forced to
      // UNKNOWN.
      if (!GxlSetter.IsRtmCalculation)
      {
        elConsumerData.ObjCategory = GxlGroup.GxCategory;
        if (GxlGroup.UseCos)
          elConsumerData.CosPhi = GxlGroup.CosPhi;
      }
      else
      {
        elConsumerData.ObjCategory = ElObjCategory.UNKNOWN;
      }

      // The work mode follows the category first. Both the emergency and the repair lighting modes
      // then override it with the emergency work mode.
      elConsumerData.WorkMode = ElWorkModeConvertor.Convert(elConsumerData.ObjCategory);
      if (WorkMode == ElLtWorkMode.EMERGENCY_MODE)
      {
        elConsumerData.WorkMode = ElWorkMode.EMERGENCY_MODE;
      }
      if (WorkMode == ElLtWorkMode.REPAIR_MODE)
      {
        elConsumerData.WorkMode = ElWorkMode.EMERGENCY_MODE;
      }

      list.Add(elConsumerData);
      return list;
    }
    public override PhaseCountEnum ActualPoleCount()
    {
      // Always one pole, whatever PoleCount holds; together with IsOnePhaseStrictConsumer
      // returning true, the fixture is treated as single-phase.
      return PhaseCountEnum.UsingOnePoles;
    }
    protected override bool IsOnePhaseStrictConsumer()
    {
      return true;
    }
    #endregion
    
    public override string SchemaName
    {
      get { return SchemaUgoName; }
    }

    #region Баланс

    public override List<IDbSpecificationObject> GetChildReportObjects(
      CAE.Model.Markers.IMarkersFiltersInfo specFiltersInfo)
    {
      // Lamps are added only if the object passes the filter and is specified, the lamps are
      // supplied separately (LampsPreviosly), the count is positive, and the lamp record has a
      // positive id.
      var result = base.GetChildReportObjects(specFiltersInfo);
      if (!specFiltersInfo.ShowObject(this))
        return result;

      if (!IsSpec) return result;
      if (Db.LampExistance != LampExistance.LampsPreviosly) return result;
      if (Db.LampCount <= 0) return result;
      if (Db.Lamp == null) return result;
      if (Db.Lamp.DbId <= 0) return result;

      // Adds the lamp record SpecCount × LampCount times, e.g. SpecCount 2 and LampCount 3 add six
      // entries.
      for (var i = 0; i < SpecCount; i++)
      {
        for (var j = 0; j < Db.LampCount; j++)
        {
          result.Add(Db.Lamp);
        }
      }

      return result;
    }

    #endregion

    #region ДБ
    [PropertyOrder(110)]
    [UgoProperty]
    [PropPageButton(Text = LocalizationDictionary.GENERIC_DB, HandlerType = typeof(Data.UI.DbIdEditorButtonHandler), Icon = Images.SelectRefItem)]
    [Property(Text = LocalizationDictionary.GENERIC_DB, Category = LocalizationDictionary.SPECIAL, HasResetMenuItem = true)]
    [RefreshProperties(RefreshProperties.All)]
    [Editor(typeof(Data.UI.DbIdEditor<Data.UI.DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(Data.UI.DbIdConverterWithSelector<ElLightingDbIdSelector>))]
    public override int DbId { get; set; }

    public Type DbIdType
    {
      get { return EmptyDbRef().GetType(); }
    }

    protected override int GetDbId()
    {
      return DbId;
    }

    #endregion

    #region IStretchableObject
    double IStretchObject.StretchSizeX
    {
      get
      {
        var boxSize = BoxSize;
        // Sizes whose magnitude is below Double.Epsilon are reported as exactly 0.0; other sizes
        // pass through unchanged.
        return !(Math.Abs(boxSize.X) < Double.Epsilon) ? boxSize.X : 0.0;
      }
    }

    double IStretchObject.StretchSizeY
    {
      get
      {
        var boxSize = BoxSize;
        return !(Math.Abs(boxSize.Y) < Double.Epsilon) ? boxSize.Y : 0.0;
      }
    }
    #endregion

    [PropertyOrder(101)]
    [Property(Text = @"IsLightingLL", Category = LocalizationDictionary.ELECTRO, ReadOnly = true, Visible = false)]
    public bool IsLightingLl
    {
      // Compares against the localized text, so DbLighting must hold that same localized string;
      // an empty record gives false.
      get { return !this.IsEmptyDbRef() && Db.DbLighting == WireCommonLocalizationDictionary.LightingLow.GetLocalizedString(); }
    }

    [UgoProperty(DefValue = ElLtWorkMode.NORMAL_MODE)]
    [PropertyOrder(191)]
    [RoomExplField(Text = ElsLocalizationDictionary.WORK_MODE)]
    [Property(Text = ElsLocalizationDictionary.WORK_MODE, Category = LocalizationDictionary.SPECIAL, Description = ElsLocalizationDictionary.DESCRIPTION_WORK_MODE)]
    public ElLtWorkMode WorkMode { get; set; }

    [UgoProperty(DefValue = 0)]
    [PropertyOrder(192)]
    [RoomExplField(Text = ElsLocalizationDictionary.ADDITIONAL_THREADS)]
    [Property(Text = ElsLocalizationDictionary.ADDITIONAL_THREADS, Category = LocalizationDictionary.SPECIAL, Description = ElsLocalizationDictionary.ADDITIONAL_THREADS)]
    public int AdditionalThreads { get; set; }

    #region Ось светового элемента

    [PropertyOrder(101)]
    [Property(Text = ElsLocalizationDictionary.SHOW_OPTIC_AXE, Category = ElsLocalizationDictionary.LightingParams, Description = ElsLocalizationDictionary.SHOW_OPTIC_AXE)]
    public bool ShowOrientationAxe
    {
      // The value lives on WoElement and is read and written inside a disposed data-access scope.
      get
      {
        using (var dataAccess = GetDataAccess())
        {
          return dataAccess.WoElement.IsOpticElementAxe;
        }
      }
      set
      {
        using (var dataAccess = GetDataAccess())
        {
          dataAccess.WoElement.IsOpticElementAxe = value;
        }
        // Runs after the scope is disposed, so the axis is recomputed against the committed flag.
        CalculateOpticAxeVector();
      }
    }

    /// <summary>
    /// CalculateOpticAxeVector resets this length to 0 whenever IsUserOpticAxe is false.
    /// </summary>
    public double OpticAxeLength
    {
      get
      {
        using (var dataAccess = GetDataAccess())
        {
          return dataAccess.WoElement.OpticElementAxeLength;
        }
      }
      set
      {
        using (var dataAccess = GetDataAccess())
        {
          dataAccess.WoElement.OpticElementAxeLength = value;
        }
      }
    }

    [UgoProperty]
    [PropertyOrder(103)]
    [Property(Text = ElsLocalizationDictionary.USER_OPTIC_AXE, Category = ElsLocalizationDictionary.LightingParams, Description = ElsLocalizationDictionary.USER_OPTIC_AXE, ReadOnly = true)]
    public bool IsUserOpticAxe { get; set; }

    [PropertyOrder(104)]
    [NoteField(Text = ElsLocalizationDictionary.ALPHA_ANGLE)]
    [Property(Text = ElsLocalizationDictionary.ALPHA_ANGLE, Category = ElsLocalizationDictionary.LightingParams, Description = ElsLocalizationDictionary.ALPHA_ANGLE_DESCRIPTION)]
    public double AlphaPrp
    {
      // When alpha is bound, this reflects the UGO rotation rather than AlphaAngle; it is shown in
      // degrees rounded to two places.
      get
      {
        return Math.Round((GetRealAlphaAngle()).ToDegrees(), 2);
      }
      set
      {
        // Values outside 0–360 (tolerance 0.00001), or values equal to the current angle, are
        // ignored.
        if (!value.InInterval(0.0, 360.0, 0.00001) || value.EqualsWithEpsilon(AlphaAngle, 0.00001))
          return;
        AlphaAngle = value;
        // The UGO rotation must be updated before CalculateOpticAxeVector, because the optic axis
        // reads the UGO rotation when alpha is bound.
        RecalcUgoRotation();
        UpdateView();
        CalculateOpticAxeVector();
      }
    }

    [UgoProperty]
    public double AlphaAngle { get; set; }

    [PropertyOrder(105)]
    [NoteField(Text = ElsLocalizationDictionary.BETA_ANGLE)]
    [Property(Text = ElsLocalizationDictionary.BETA_ANGLE, Category = ElsLocalizationDictionary.LightingParams, Description = ElsLocalizationDictionary.BETA_ANGLE_DESCRIPTION)]
    public double BetaPrp
    {
      get
      {
        return Math.Round(BetaAngle, 2);
      }
      set
      {
        if (!value.InInterval(0.0, 180.0, 0.00001) || value.EqualsWithEpsilon(BetaAngle, 0.00001))
          return;

        // A beta of 1° or less, or 89° or more, drops the user axis, so its length is not rescaled
        // and is later reset to 0.
        if (value <= 1 || value >= 89)
          IsUserOpticAxe = false;

        // The user axis length is scaled by tan(new)/tan(old) and must be computed before
        // BetaAngle changes, e.g. 100 at 30° moved to 60° gives 100/0.577×1.732 ≈ 300.
        if (IsUserOpticAxe)
        {
          var opticAxeLength = OpticAxeLength;
          var prevAngle = BetaAngle.ToRadians();
          var angle = value.ToRadians();  
          var length = opticAxeLength / Math.Tan(prevAngle) * Math.Tan(angle);
          OpticAxeLength = length;
        }

        BetaAngle = value;
        UpdateView();
        CalculateOpticAxeVector();
      }
    }

    [UgoProperty]
    public double BetaAngle { get; set; }

    [PropertyOrder(106)]
    [NoteField(Text = ElsLocalizationDictionary.GAMMA_ANGLE)]
    [Property(Text = ElsLocalizationDictionary.GAMMA_ANGLE, Category = ElsLocalizationDictionary.LightingParams, Description = ElsLocalizationDictionary.GAMMA_ANGLE_DESCRIPTION)]

    public double GammaPrp
    {
      get
      {
        return Math.Round(GammaAngle, 2);
      }
      set
      {
        // Accepts 0–360 like alpha, but gamma does not touch the UGO rotation.
        if (!value.InInterval(0.0, 360.0, 0.00001) || value.EqualsWithEpsilon(GammaAngle, 0.00001))
          return;
        GammaAngle = value;
        UpdateView();
        CalculateOpticAxeVector();
      }
    }

    [UgoProperty]
    public double GammaAngle { get; set; }

    /// <summary>
    /// When alpha is bound, the UGO direction is the X axis turned about Z by alpha, e.g. 90° gives
    /// the Y axis; otherwise nothing changes.
    /// </summary>
    public void RecalcUgoRotation()
    {
      if (!BindAlphaToUgoOrientation) return;
      var ugoRotation = Point3d.AxeX.GetRotated(Point3d.AxeZ, AlphaAngle.ToRadians());
      SetUgoRotation(ugoRotation);
    }

    /// <summary>
    /// Starts from the optic axis. If that axis is zero or vertical (e.g. beta 0 points straight
    /// down), it falls back to the long axis and marks the axis as double-sided. The result is
    /// flattened onto XY and normalized when non-zero.
    /// </summary>
    private void CalculateOpticAxeVector()
    {
      var isDoubleSide = false;
      var newAxe = GetOpticAxe();
      if (newAxe.IsZeroLength || newAxe.IsParallel(Point3d.AxeZ))
      {
        newAxe = GetLongAxe();
        isDoubleSide = true;
      }
      newAxe = new Point3d(newAxe.X, newAxe.Y, 0);
      if (!newAxe.IsZeroLength)
        newAxe = newAxe.Normalize();

      using (var dataAccess = GetDataAccess())
      {
        dataAccess.WoElement.OpticElementAxe = newAxe;
        if(!IsUserOpticAxe)
          dataAccess.WoElement.OpticElementAxeLength = 0;
        dataAccess.WoElement.IsDoubleSideOpticAxe = isDoubleSide;
      }
    }
    #endregion

    #region Visual

    public override string ToString()
    {
      return Db.DbName;
    }

    protected override bool Get3DBindAlphaToUgoOrientation()
    {
      // While model objects are generated, alpha is treated as bound and all three 3D rotation
      // getters return 0.
      if(IsGenerateModelObject)
        return true;

      return BindAlphaToUgoOrientation;
    }

    protected override double Get3DAlphaRotation()
    {
      if (IsGenerateModelObject)
        return 0;

      // Gives alpha in radians only when it is not bound to the UGO; in every other case the
      // result is 0.
      if (!BindAlphaToUgoOrientation)
        return AlphaAngle.ToRadians();

      return 0.0;
    }

    protected override double Get3DBetaRotation()
    {
      if (IsGenerateModelObject) return 0;
      
      return BetaAngle.ToRadians();
    }

    protected override double Get3DGammaRotation()
    {
      if (IsGenerateModelObject) return 0;

      return GammaAngle.ToRadians();
    }

    /// <summary>
    /// Set only for the duration of GenerateModelObjects; the finally block clears it even when the
    /// base call throws.
    /// </summary>
    private bool IsGenerateModelObject { get; set; }

    public override List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
    {
      try
      {
        IsGenerateModelObject = true;
        return base.GenerateModelObjects(context);
      }
      finally
      {
        IsGenerateModelObject = false;
      }
    }

    protected override IBuildingModelObject GetElementBuildingModelObject()
    {
      // A null from the base passes through. Otherwise the real alpha, beta and gamma in radians
      // build a rotation matrix, and its normalized X and Z columns become the object's axes.
      var buildingModelObject = base.GetElementBuildingModelObject();

      if (buildingModelObject == null)
        return null;

      var alpha = GetRealAlphaAngle();
      var beta = BetaAngle.ToRadians();
      var gamma = GammaAngle.ToRadians();

      var matrix = Matrix3DFactory.CreateRotationMatrix(alpha, beta, gamma);
      buildingModelObject.AxisX = matrix.X.Normalize();
      buildingModelObject.AxisZ = matrix.Z.Normalize();

      return buildingModelObject;
    }

    protected override List<IViewPart> GetAdditionalGraphics()
    {
      var list = new List<IViewPart>();
      if(!ShowOrientationAxe)
        return list;

      // Two lines are drawn: a vertical one from the origin down to -(z + (x+y)/2), and a
      // horizontal one from -x to +x. Both are rotated around the body centre (0,0,-z/2). A zero
      // box gives a 1000-long vertical line; a 600×300×100 box gives 550.
      var rotationAngle = Get3DAlphaRotation();
      var boxSize = BoxSize;
      var x = boxSize.X.IsZero(1e-5) ? DefaultUgoBoxSize : boxSize.X;
      var y = boxSize.Y.IsZero(1e-5) ? DefaultUgoBoxSize : boxSize.Y;
      var z = boxSize.Z.IsZero(1e-5) ? DefaultUgoBoxSize : boxSize.Z;
      var lineLength = z + (x + y) / 2;
      var viewPart = new LineViewPart(new Point3d(0, 0, 0), new Point3d(0, 0, -lineLength), new Point3d(0, 0, -z / 2), Get3DBindAlphaToUgoOrientation(), rotationAngle, BetaAngle.ToRadians(), GammaAngle.ToRadians());
      list.Add(viewPart);
      var viewPartX = new LineViewPart(new Point3d(-x, 0, 0), new Point3d(+x, 0, 0), new Point3d(0, 0, -z / 2), Get3DBindAlphaToUgoOrientation(), rotationAngle, BetaAngle.ToRadians(), GammaAngle.ToRadians());
      list.Add(viewPartX);
      return list;
    }

    protected override List<IViewPart> GetGraphicDefaultViewParts()
    {
      var list = new List<IViewPart>();

      var boxSize = BoxSize;
      double x = 0, y = 0, z = 0;

      // A zero box leaves x, y and z at 0, so the body collapses to a point at the insertion
      // point.
      if (boxSize != new Point3d(0, 0, 0))
      {
        x = boxSize.X;
        y = boxSize.Y;
        z = boxSize.Z;
      }

      var rotationAngle = Get3DAlphaRotation();
      var betaPrp = Get3DBetaRotation();
      var gammaPrp = Get3DGammaRotation();
      var bindAlphaToUgoOrientation = Get3DBindAlphaToUgoOrientation();

      // The body hangs below the insertion point, centred at -z/2. Cylinders and cones use y/2 as
      // the radius; the sphere uses y/2 and takes no rotation; an unknown type yields an empty
      // list.
      switch (Db.DimensionType)
      {
        case ElLightingDimensionType.Box:
          list.Add(new BoxViewPart(new Point3d(0, 0, -z / 2), x, y, z, bindAlphaToUgoOrientation, rotationAngle, betaPrp, gammaPrp));
          break;
        case ElLightingDimensionType.Cylinder:
          list.Add(ConeViewPart.GetCylinder(new Point3d(0, 0, -z / 2), y / 2, z, bindAlphaToUgoOrientation, rotationAngle, betaPrp, GammaAngle.ToRadians()));
          break;
        case ElLightingDimensionType.ConeVertexUp:
          list.Add(ConeViewPart.GetConeVertexUp(new Point3d(0, 0, -z / 2), y / 2, z, bindAlphaToUgoOrientation, rotationAngle, betaPrp, gammaPrp));
          break;
        case ElLightingDimensionType.ConeVertexDown:
          list.Add(ConeViewPart.GetConeVertexDown(new Point3d(0, 0, -z / 2), y / 2, z, bindAlphaToUgoOrientation, rotationAngle, betaPrp, gammaPrp));
          break;
        case ElLightingDimensionType.Sphere:
          list.Add(new SphereViewPart(new Point3d(0, 0, -z / 2), y / 2, string.Empty));
          break;
      }

      return list;
    }

    /// <summary>
    /// Unbound: the stored AlphaAngle in radians. Bound: the angle from the X axis to the current
    /// UGO rotation, measured about Z.
    /// </summary>
    private double GetRealAlphaAngle()
    {
      if (!BindAlphaToUgoOrientation)
        return AlphaAngle.ToRadians();

      return Point3d.AxeX.AngleBetweenVectors(GetUgoRotation(), Point3d.AxeZ);
    }

    #region Свойства для совместимости со старыми макросами
    /// <summary>
    /// ConsumerType returns the DB name and ConsumerSeries the DB series.
    /// </summary>
    public override string ConsumerType => Db.DbName;

    public override string ConsumerSeries => Db.DbSeries;

    public override Type PersonalUtilityType => typeof(ElLightUtilitySet);

    #endregion

    #endregion

    #region Заполнение рамок обозначения

    /// <summary>
    /// A width of 10 or less means no size (zero). A length of 10 or less gives a square footprint:
    /// width 200, height 80 gives (200,200,80); with length 1200 it gives (1200,200,80).
    /// </summary>
    private Point3d GetBoxSize()
    {
      if (Db.Width <= 10)
        return new Point3d();

      if (Db.LightLength <= 10)
        return new Point3d(Db.Width, Db.Width, Db.Height);

      return new Point3d(Db.LightLength, Db.Width, Db.Height);
    }

    private Point3d GetCylinderOrConeSize()
    {
      // A diameter of 10 or less means no size; otherwise the diameter is both footprint
      // dimensions and Height is the third.
      if (Db.Diameter <= 10)
        return new Point3d();

      return new Point3d(Db.Diameter, Db.Diameter, Db.Height);
    }

    private Point3d GetSphereSize()
    {
      // Uses the diameter for all three dimensions, with the same 10 threshold.
      if (Db.Diameter <= 10)
        return new Point3d();

      return new Point3d(Db.Diameter, Db.Diameter, Db.Diameter);
    }

    private Point3d BoxSize
    {
      get
      {
        // A null record, or a dimension type not listed below, gives a zero size. Callers treat
        // zero as "no dimensions", falling back to DefaultUgoBoxSize or a collapsed body.
        if (Db == null)
          return  new Point3d();
        
        switch (Db.DimensionType)
        {
          case ElLightingDimensionType.Box:
            return GetBoxSize();
          case ElLightingDimensionType.Cylinder:
          case ElLightingDimensionType.ConeVertexUp:
          case ElLightingDimensionType.ConeVertexDown:
            return GetCylinderOrConeSize();
          case ElLightingDimensionType.Sphere:
            return GetSphereSize();
        }
        
        return new Point3d();
      }
    }
    #endregion

    #region IsDoubleSide
    /// <summary>
    /// The UGO direction is tilted by beta about the horizontal axis perpendicular to it, then
    /// turned by gamma about the optic axis. It reads BetaPrp and GammaPrp, which are rounded to
    /// two decimals.
    /// </summary>
    public Point3d GetLongAxe()
    {
      var axeX = Point3d.AxeX;
      var ugo = axeX.GetRotated(Point3d.AxeZ, GetRealAlphaAngle());
      var beta = ugo.GetRotated(Point3d.AxeZ, Math.PI / 2);
      var alpha = ugo.GetRotated(beta * (-1), BetaPrp.ToRadians());
      var gamma = alpha.GetRotated(GetOpticAxe(), GammaPrp.ToRadians());
      return gamma;
    }

    /// <summary>
    /// Starts pointing straight down (0,0,-1) and is tilted by beta about the horizontal axis
    /// perpendicular to the UGO direction. At beta 0 it stays parallel to Z, which makes
    /// CalculateOpticAxeVector fall back to the long axis.
    /// </summary>
    public Point3d GetOpticAxe()
    {
      var axeX = Point3d.AxeX;
      var ugo = axeX.GetRotated(Point3d.AxeZ, GetRealAlphaAngle());
      var vector = new Point3d(0, 0, -1);
      var beta = ugo.GetRotated(Point3d.AxeZ, Math.PI / 2);
      var br = vector.GetRotated(beta * (-1), BetaAngle.ToRadians());
      return br.Normalize();
    }

    #endregion

    #region IAdditionalPhaseThreadsUgoObject

    /// <summary>
    /// The additional phase threads come straight from the AdditionalThreads property.
    /// </summary>
    protected override int AdditionalPhaseThreads()
    {
      return AdditionalThreads;
    }

    #endregion

    #region IRoomContourIndexedObject

    /// <summary>
    /// Defaults to -1; RoomIndex reads and writes this stored value.
    /// </summary>
    [UgoProperty(DefValue = -1)]
    public int RoomIndexOrder { get; set; }

    public override int RoomIndex
    {
      get { return RoomIndexOrder; }
      set { RoomIndexOrder = value; }
    }

    /// <summary>
    /// The raw record value, without the division by 1000 applied in GetConsumerData.
    /// </summary>
    public double NominalPower
    {
      get { return Db.NominalPower; }
    }
				
    #endregion
  }
}
