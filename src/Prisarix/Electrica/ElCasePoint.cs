/*
 * Models a point that holds ElDbCase children and exposes their data as its own. A component in
 * this file puts each new point on the "ElCase" layer. The text properties read the children
 * through GetCaseData, one line per child, and ignore writes. IsSpec and DbId are fixed at true
 * and -1. IsIncutFlag is loaded from the wrapper's VolumeIncut on attach and cleared in both
 * places on save.
 */
using System;
using System.ComponentModel;
using System.Xaml;
using Prisarix.Platform;
using Prisarix.Acad;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE;
using Prisarix.CAE.Composer;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.Studio;
using Prisarix.Studio.UI;
using System.Text;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.CAE.Db.Evos.Attributes;
using IContainer = Prisarix.Platform.Platform.IContainer;

// ReSharper disable once CheckNamespace
namespace Prisarix.Electrica
{
   [Component]
   internal sealed class ElCasePointDefaultLayerSetter : IDefaultDataSetterT<ElCasePoint>
   {
      [NotNull] private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

      /// <inheritdoc />
      public ElCasePointDefaultLayerSetter([NotNull] IObjectDefaultLayerSetter defaultLayerSetter)
      {
         Guard.ThrowIf.Argument.IsNull(defaultLayerSetter);
         this._defaultLayerSetter = defaultLayerSetter;
      }

      /// <inheritdoc />
      public void SetupObject(ElCasePoint objToSetup)
      {
         // Same layer name as ElCase uses.
         _defaultLayerSetter.SetDefaultLayer(objToSetup, "ElCase");
      }
   }

   /// <summary>
   /// Класс точки расположения распределительного устройства
   /// </summary>
   [UgoType((int)ElDevices.CasePoint, Version = Version, Text = WireCommonLocalizationDictionary.NKU_POINT)]
   [IfcNotMappableObject(ExceptApplication = new[]
   {
      ApplicationTypeEnum.Electrica
   })]
   [EvosProductInstance(typeof(SkipInstance))]
   public sealed class ElCasePoint : ScsVerticalCableObject, IElBox
   {
      // True until Attach copies the wrapper's VolumeIncut into it; OnSave resets it to false.
      public bool IsIncutFlag { get; set; } = true;

      public const int Version = 15;

      /// <summary>
      /// The point itself is not marked on the plan; the cases placed in it carry the marking.
      /// </summary>
      public override bool IsDoMarking { get; set; }

      public ElCasePoint([NotNull] IAcadNet net, [NotNull] IContainer container)
         : base(net, container)
      {
         // Only TitleName is set here, because Label is derived from the children and its setter
         // does nothing.
         TitleName = WireCommonLocalizationDictionary.NKU_POINT.GetLocalizedString();
      }

      public ElCasePoint([NotNull] IAcadNet net)
         : this(net, CwPlatform.ResolveNotNull<IContainer>())
      {
      }

      public override void Attach(IWsWoWrapper wo)
      {
         base.Attach(wo);
         IsIncutFlag = wo.VolumeIncut;
      }

      public override void OnSave(IObjectData wo)
      {
         // After the base save, the incut flag is cleared both in the saved data and in memory, so
         // a later Attach reads false.
         base.OnSave(wo);
         wo.Wrapper.VolumeIncut = false;
         IsIncutFlag = false;
      }

      protected override string GetTooltipString()
      {
         StringBuilder builder = new StringBuilder();

         // The title comes first, followed by one line per child case showing its label and its
         // database name.
         builder.Append(TitleName);

         foreach (var child in GetChildren<ElDbCase>())
         {
            builder.Append("\n" + child.Label + ": " + child.Db.DbName);
         }

         return builder.ToString();
      }

      public override Enum Image => Images.NKU_POINT;

      public override String Category => WireCommonLocalizationDictionary.NKU_GROUP.GetLocalizedString();

      // Always reported as part of the specification; assignment is ignored.
      public override Boolean IsSpec { get => true; set { } }
      
      public override Int32 DbId
      {
         // DbId reads -1 whatever is assigned.
         get => -1;
         set
         { }
      }

      // Applies func to each ElDbCase child and puts each result on its own line. TrimEnd then
      // drops the final line break, along with any trailing whitespace of the last value. Two
      // children labelled A and B give "A", a newline, then "B". With no children the result is an
      // empty string.
      internal static string GetCaseData(ElCasePoint point, Func<ElDbCase, string> func)
      {
         StringBuilder result = new StringBuilder();
         foreach (var elCase in point.GetChildren<ElDbCase>())
         {
            result.Append(func(elCase));
            result.AppendLine();
         }

         return result.ToString().TrimEnd();
      }

      public override string Label
      {
         get
         {
            // Label and the string properties below are views built by GetCaseData over the
            // children. Their setters do nothing, so these values can only change on the child
            // cases.
            return GetCaseData(this, e => e.Label);
         }
         set
         {
         }
      }

      public string DbName
      {
         get
         {
            return GetCaseData(this, e => e.DbName);
         }
         set
         {
         }
      }

      public string DbSeries
      {
         get
         {
            return GetCaseData(this, e => e.DbSeries);
         }
         set
         {
         }
      }
      public override string Comment
      {
         get
         {
            return GetCaseData(this, e => e.Comment);
         }
         set
         {
         }
      }

      ///<inheritdoc />
      public string BoxFiderType
      {
         get
         {
            return GetCaseData(this, e => e.BoxFiderType);
         }
         set
         {
         }
      }
      ///<inheritdoc />
      public string BoxFiderIn
      {
         get
         {
            return GetCaseData(this, e => e.BoxFiderIn);
         }
         set
         {
         }
      }

      
      ///<inheritdoc />
      public string NkuName
      {
         get
         {
            return GetCaseData(this, e => e.NkuName);
         }
         set
         {
         }
      }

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
