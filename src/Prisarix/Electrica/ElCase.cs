/*
 * Models a case placed on the drawing and bound to a database record through Db. A component in
 * this file puts each new case on the "ElCase" default layer. The case acts as a port master whose
 * ports come from its cable-out children. Slaves attached to those ports feed the phase-thread
 * calculation, and the result is cached in PhaseThreads until ClearPhaseThreads drops it. The
 * marking and note properties go through GetFider, which follows the ElFiderSlave child to its
 * master, and fall back to the localized empty value when there is no fider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE;
using Prisarix.CAE.Composer;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.Cad.Impl;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Graphic;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using IContainer = Prisarix.Platform.Platform.IContainer;


// ReSharper disable once CheckNamespace
namespace Prisarix.Electrica
{
   [Component]
   internal sealed class ElCaseDefaultLayerSetter : IDefaultDataSetterT<ElCase>
   {
      /// <summary>
      /// Layer assignment is delegated to this injected service. The constructor rejects null, so
      /// SetupObject calls it without checks.
      /// </summary>
      [NotNull] private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

      /// <inheritdoc />
      public ElCaseDefaultLayerSetter([NotNull] IObjectDefaultLayerSetter defaultLayerSetter)
      {
         Guard.ThrowIf.Argument.IsNull(defaultLayerSetter);
         this._defaultLayerSetter = defaultLayerSetter;
      }

      /// <inheritdoc />
      public void SetupObject(ElCase objToSetup)
      {
         // The layer name is the same literal that ElCasePoint uses, so cases and case points get
         // the same default layer.
         _defaultLayerSetter.SetDefaultLayer(objToSetup, "ElCase");
      }
   }

   /// <summary>
   /// Класс объектов ЭЖ - Распреднамощного устройства
   /// </summary>
   [UgoType((int)ElDevices.Case, Version = Version, Text = WireCommonLocalizationDictionary.NKU_CASE)]
   [IfcNotMappableObject(ExceptApplication = new[]
   {
      ApplicationTypeEnum.Electrica
   })]
   public sealed class ElCase : ScsVerticalCableObject, IPortMaster, IPortMasterSlave, IPortArchitecture, IWireThreadObject, IFiderObject, IComposeRenumberDevice, IElBox, IPortSlave
   {
      // Re-entrancy guard for RequiredPhaseThreads. It is true only while that getter's try block
      // runs, and the finally block resets it even when the block returns early or throws.
      private bool _requiredPhaseThreadsAccounted;

      public const int Version = 18;

      // Typed view of DbRef through an as cast, so it is null whenever DbRef holds anything other
      // than a DbElDbCase.
      [SpecField(Text = PlatformLocalizationDictionary.LAYER_NAME_TEXT)]
      public DbElDbCase Db => DbRef as DbElDbCase;

      ///<inheritdoc />
      protected override IDbObject EmptyDbRef()
      {
         // Gives DbRef a placeholder of the case record type; DbIdType reads the runtime type of
         // this object.
         return DbElDbCase.EmptyObjRef;
      }

      [Property(Text = PlatformLocalizationDictionary.LAYER_POSITION_TEXT, Category = PlatformLocalizationDictionary.GROUP_MATERIAL)]
      [PropertyOrder(110)]
      [UgoProperty(DefValue = true)]
      public override Boolean IsDoMarking { get; set; } = true;

      // Backing field for Label, initialised to the localized case name. The constructor assigns
      // the same name again through the setter, so TitleName is filled too.
      private string _label = WireCommonLocalizationDictionary.NKU_CASE.GetLocalizedString();
      [PropertyOrder(100)]
      [UgoProperty]
      [Property(Text = PlatformLocalizationDictionary.POSITION_TEXT,Category = PlatformLocalizationDictionary.GROUP_MATERIAL)]
      [SpecField(Text = PlatformLocalizationDictionary.POSITION_TEXT)]
      public override String Label
      {
         get => _label;
         set
         {
            // Label and TitleName are kept in step, so the first line of the tooltip shows the
            // current label.
            _label = value;
            TitleName = value;
         }
      }

      [PropertyOrder(120)]
      [UgoProperty]
      [Property(Text = PlatformLocalizationDictionary.KIT_NAME_TEXT, Category = PlatformLocalizationDictionary.GROUP_MATERIAL)]
      [SpecField(Text = PlatformLocalizationDictionary.KIT_NAME_TEXT)]
      public override String Comment { get; set; } = WireCommonLocalizationDictionary.NKU_CASE.GetLocalizedString();

      [PropertyOrder(190)]
      [UgoProperty]
      [Property(Text = PlatformLocalizationDictionary.SPEC_TEXT, Category = PlatformLocalizationDictionary.GROUP_FLAGS)]
      public override Boolean IsSpec { get; set; } = true;

      // Flags the object as a slave and assigns Label through its setter, so TitleName receives
      // the same localized name.
      public ElCase([NotNull] IAcadNet net, [NotNull] IContainer container)
         : base(net, container)
      {
         this.IsSlave = true;
         Label = WireCommonLocalizationDictionary.NKU_CASE.GetLocalizedString();
      }

      // Convenience overload that takes the container from CwPlatform.
      public ElCase([NotNull] IAcadNet net)
         : this(net, CwPlatform.ResolveNotNull<IContainer>())
      {
      }

      // The tooltip has three parts: the title on its own line, then the database name and the
      // mounting height, each inserted into a localized format string.
      protected override string GetTooltipString()
      {
         StringBuilder builder = new StringBuilder();
         
         builder.Append(TitleName + "\n");
         builder.AppendFormat(WireCommonLocalizationDictionary.NAME_TITLE.GetLocalizedString(), Db.DbName);
         builder.AppendLine();
         builder.AppendFormat(WireCommonLocalizationDictionary.MOUNTING_HEIGHT_TITLE.GetLocalizedString(), MountingHeightMm);

         return builder.ToString();
      }

      public override Boolean IsCanAddToObj => true;
      // Captions each cable-out child by its 1-based position in GetChildren order. For example,
      // the third child gets the format filled with "3".
      public void RenameCabelOuts()
      {
         List<ScsCableOut> childrenCableOut = GetChildren<ScsCableOut>();
         for (var index = 0; index < childrenCableOut.Count; index++)
         {
            ScsCableOut cableOut = childrenCableOut[index];
            cableOut.TitleName = string.Format(WireCommonLocalizationDictionary.CAPTION_LAYER.GetLocalizedString(), (index + 1).ToString());
         }
      }
      public override Enum Image => Prisarix.ObjectLib.WireCommon.Db.Images.NKU_CASE_2D;
      // Renumbering this object's structure consists only of recaptioning its cable outs.
      public void RenumberStructureElements()
      {
         RenameCabelOuts();
      }

      // Each access calls GetChildren<IPort, ScsCableOut>. RequiredPhaseThreads and CaseSlaves
      // both iterate this list.
      List<IPort> IPortMaster.PortList => GetChildren<IPort, ScsCableOut>();

      bool IPortMaster.IsDictate => false;

      public CaeFider GetFider()
      {
         // Returns null if there is no ElFiderSlave child, if that child is not an
         // AcadMasterSlaveObject, if it has no master, or if the master is not a CaeFider.
         return (GetChild<ElFiderSlave>() as AcadMasterSlaveObject)?.Master as CaeFider;
      }

      ICaeFider IFiderObject.GetFider()
      {
         return GetFider();
      }

      // Cache of the last computed threads. Null means the threads were never computed or were
      // cleared by ClearPhaseThreads. The cache is only filled when a fider exists.
      private List<ElPhaseThread> PhaseThreads { get; set; }

      void IWireThreadObject.ClearPhaseThreads()
      {
         PhaseThreads = null;
      }

      List<ElPhaseThread> IWireThreadObject.RequiredPhaseThreads
      {
         get
         {
            // A call made while another evaluation of this getter is in progress skips the block
            // below and returns this empty list. This stops the recursion if a slave's own
            // RequiredPhaseThreads leads back to this case.
            List<ElPhaseThread> resultList = new List<ElPhaseThread>();
            if (!_requiredPhaseThreadsAccounted)
            {
               try
               {
                  _requiredPhaseThreadsAccounted = true;
                  // A cached list is returned as it is; the finally block still clears the guard.
                  if (PhaseThreads != null)
                  {
                     return PhaseThreads;
                  }
                  CaeFider fider = GetFider();
                  // Without a fider the result is empty and nothing is cached, so the next call
                  // computes again.
                  if (fider == null)
                  {
                     return new List<ElPhaseThread>();
                  }

                  ScsCableSlave slave = GetChild<ScsCableSlave>();
                  // By default the threads are addressed by the fider's id and an empty GlobalId.
                  // If a cable-slave child has a master, the master's parent object and the master
                  // itself are used instead.
                  GlobalId masterSlavePcelId = new GlobalId();
                  GlobalId portObjectId = fider.AcId;
                  if (slave?.Master != null)
                  {
                     portObjectId = slave.Master.ParentObject.AcId;
                     masterSlavePcelId = slave.Master.AcId;
                  }

                  // Collects the distinct phases reported by each slave whose parent is a
                  // wire-thread object, in first-seen order; Contains relies on ThreadLabel
                  // equality. Example: one slave reports phases a and b, another reports b and c;
                  // the list becomes a, b, c, and three threads are built.
                  List<ThreadLabel> formedList = new List<ThreadLabel>();
                  var portsList = ((IPortMaster)this).PortList;
                  foreach (IPort port in portsList)
                  {
                     foreach (IPortSlave portSlave in port.Slaves)
                     {
                        if (!(portSlave.ParentObject is IWireThreadObject parentPortSlave))
                        {
                           continue;
                        }
                        foreach (ElPhaseThread elphaseThread in parentPortSlave.RequiredPhaseThreads)
                        {
                           if (!formedList.Contains(elphaseThread.Phase))
                           {
                              formedList.Add(elphaseThread.Phase);
                           }
                        }
                     }
                  }

                  foreach (ThreadLabel masterKeyPairV2 in formedList)
                  {
                     resultList.Add(new ElPhaseThread(portObjectId, masterSlavePcelId, masterKeyPairV2));
                  }

                  // Stored so that later calls return this same list until ClearPhaseThreads is
                  // called.
                  PhaseThreads = resultList;
               }
               finally
               {
                  _requiredPhaseThreadsAccounted = false;
               }
            }
            return resultList;
         }
      }

      private List<IAcadObject> CaseSlaves
      {
         get
         {
            // Flattens the slaves of all ports in port order without removing repeats. A slave
            // listed under two ports appears twice.
            var returnSlaves = new List<IAcadObject>();
            var portList = ((IPortMaster)this).PortList;
            foreach (var port in portList)
            {
               foreach (var slave in port.Slaves)
               {
                  returnSlaves.Add(slave);
               }
            }

            return returnSlaves;
         }
      }

      public override Boolean IsSingleOut => false;

      bool IPortMaster.IsPortExpandable => true;

      public override String Category => WireCommonLocalizationDictionary.NKU_CASE.GetLocalizedString();

      // Magenta marks a case without a fider, and green marks one that has a fider.
      CwColor IPortSlave.TextColor => GetFider() == null ? CwColors.Magenta : CwColors.Green;

      [PropertyOrder(110)]
      [UgoProperty]
      [Property(Text = PlatformLocalizationDictionary.LAYER_NAME_TEXT, Category = PlatformLocalizationDictionary.GROUP_FLAGS, HasResetMenuItem = true)]
      [PropPageButton(Text = PlatformLocalizationDictionary.LAYER_NAME_TEXT, Icon = Images.EDIT_PNG, HandlerType = typeof(DbIdEditorButtonHandler))]
      [RefreshProperties(RefreshProperties.All)]
      [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
      [TypeConverter(typeof(DbIdConverterWithSelector<ElDbCaseDbIdSelector>))]
      public override Int32 DbId { get; set; }

      // Runtime type of the empty record returned by EmptyDbRef.
      public Type DbIdType => EmptyDbRef().GetType();

      protected override int GetDbId()
      {
         return DbId;
      }

      [Markable(WireCommonLocalizationDictionary.SCHEME_POSITION)]
      [NoteField(Text = WireCommonLocalizationDictionary.SCHEME_POSITION)]
      public string MarkBoardPosition
      {
         get
         {
            // Returns the placeholder when there is no fider or when its MainOwner is not an
            // ILabeledObject; otherwise returns that owner's marking.
            if (!(GetFider()?.MainOwner is ILabeledObject fider))
            {
               return WireCommonLocalizationDictionary.EMPTY_VALUE.GetLocalizedString();
            }

            return fider.Marking;
         }
      }

      [Markable(WireCommonLocalizationDictionary.GROUP_NUMBER)]
      [NoteField(Text = WireCommonLocalizationDictionary.GROUP_NUMBER)]
      public string MarkGroupNumber
      {
         get
         {
            CaeFider fider = GetFider();
            if (fider == null)
            {
               return WireCommonLocalizationDictionary.EMPTY_VALUE.GetLocalizedString();
            }

            return fider.GroupNumber;
         }
      }

      [Markable(WireCommonLocalizationDictionary.GROUP_LABEL)]
      [NoteField(Text = WireCommonLocalizationDictionary.GROUP_LABEL)]
      public string MarkGroupLabel
      {
         get
         {
            CaeFider fider = GetFider();
            if (fider == null)
            {
               return WireCommonLocalizationDictionary.EMPTY_VALUE.GetLocalizedString();
            }

            // A fider whose Label is null also yields the placeholder.
            return fider.Label ?? WireCommonLocalizationDictionary.EMPTY_VALUE.GetLocalizedString();
         }
      }

      [Markable(WireCommonLocalizationDictionary.GROUP_NAME)]
      [NoteField(Text = WireCommonLocalizationDictionary.GROUP_NAME)]
      public string MarkGroupName
      {
         get
         {
            CaeFider fider = GetFider();
            if (fider == null)
            {
               return WireCommonLocalizationDictionary.EMPTY_VALUE.GetLocalizedString();
            }

            // The same fallback applies to a null UserDescription.
            return fider.UserDescription ?? WireCommonLocalizationDictionary.EMPTY_VALUE.GetLocalizedString();
         }
      }

      [Markable(WireCommonLocalizationDictionary.ORDER_IN_GROUP)]
      [NoteField(Text = WireCommonLocalizationDictionary.ORDER_IN_GROUP)]
      public string NumberInGroup
      {
         get
         {
            CaeFider fider = GetFider();
            if (fider == null)
            {
               return WireCommonLocalizationDictionary.EMPTY_VALUE.GetLocalizedString();
            }

            // Position of this case among the fider's slaves of the same runtime type. The value
            // -1 means not found and maps to the placeholder. Other values are shown 1-based, so
            // index 0 becomes "1".
            int index = fider.GetSlaveTypeIndex(GetType(), this);
            if (index == -1)
            {
               return  WireCommonLocalizationDictionary.EMPTY_VALUE.GetLocalizedString();
            }
            return (index + 1).ToString();
         }
      }

      ///<inheritdoc />
      public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
      {
         var newSpecObjects =  new List<IDbSpecificationObject>();
         // A case hidden by the filter contributes nothing to the report.
         if (!specFiltersInfo.ShowObject(this))
         {
            return newSpecObjects;
         }
         // Each visible case yields exactly one report entry, carrying its DbId and Label with a
         // count of 1.
         ElDbCase dbReportObject = new ElDbCase(Net) { DbId = DbId, SpecCount = 1, Label = Label };
         newSpecObjects.Add(dbReportObject);
         return newSpecObjects;
      }

      ///<inheritdoc />
      public string DbName => Db.DbName;

      ///<inheritdoc />
      public string DbSeries => Db.DbSeries;

      ///<inheritdoc />
      string IElBox.BoxFiderType => String.Empty;

      ///<inheritdoc />
      string IElBox.BoxFiderIn => String.Empty;

      ///<inheritdoc />
      public string NkuName => Db.DbName;

      /// <summary>
      /// Порядок сортировки экранного пространства
      /// </summary>
      [UgoProperty(DefValue = -1)]
      public int RoomIndexOrder { get; set; }

      /// <inheritdoc />
      public override int RoomIndex
      {
         // RoomIndex is stored in RoomIndexOrder, the UGO property whose default value is -1.
         get { return RoomIndexOrder; }
         set { RoomIndexOrder = value; }
      }
   }
}
