/*
 * Groups ElLighting children into one lighting-installation complex that is edited as a unit. Most
 * properties read their value from the first light and write it to every light. Pnom and Inom are
 * sums over the lights, and consumer data is the concatenation of each light's data. When removal
 * leaves one object or none, the complex explodes itself. A companion component puts the complex
 * on the layer used for ElLighting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
	/// <summary>
	/// Uses the name "ElLighting" instead of the complex's own type name, unlike
	/// ElConsumerDefaultLayerSetter, so the complex lands on the same default layer as single
	/// lights.
	/// </summary>
	[Component]
	internal sealed class ElComplexLightingDefaultLayerSetter : IDefaultDataSetterT<ElComplexLighting>
	{
		private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

		#region Конструкторы
		public ElComplexLightingDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
		{
			// A null dependency is rejected at construction.
			Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

			_defaultLayerSetter = defaultLayerSetter;
		}
		#endregion

		#region Реализация интерфейсов
		public void SetupObject(ElComplexLighting objToSetup)
		{
			_defaultLayerSetter.SetDefaultLayer(objToSetup, nameof(ElLighting));
		}
		#endregion
	}

	[UgoType(3092, Text = ElsLocalizationDictionary.ComplLighting, Version = Version,
					IsVisibleInUgoEditor = false)]
	public sealed class ElComplexLighting : AcadComplex, IStructureCompose, ISpecRootComlex
	{
		#region Поля
		/// <summary>
		/// Initial label; the Label setter also copies each new value into TitleName so the two
		/// stay equal.
		/// </summary>
		private string _label = ElsLocalizationDictionary.LightingInstallation.GetLocalizedString();
		[UsedImplicitly]
		public const int Version = 3;
		#endregion

		#region Конструкторы
		public ElComplexLighting(
			IAcadNet net)
			: base(net)
		{
			TitleName = ElsLocalizationDictionary.LightingInstallation.GetLocalizedString();
		}
		#endregion

		#region Overrides
		/// <summary>
		/// The first line shows the light count and title. With no lights the tooltip ends there;
		/// otherwise only the first light's tooltip is appended.
		/// </summary>
		protected override string GetTooltipString()
		{
			var sb = new StringBuilder();
			// Lightings queries the children on each access, so the list is held once for both the
			// count and the indexing.
			var lightings = Lightings;
			sb.Append(string.Format(ElsLocalizationDictionary.ComplLightingOneOf.GetLocalizedString(), lightings.Count,
									TitleName));
			sb.AppendLine();
			if (lightings.Count <= 0)
			{
				return sb.ToString();
			}

			sb.Append(lightings[0].GetObjectTooltip());

			return sb.ToString();
		}

		public override Enum Image => ElectricaImages.Lighting;
		#endregion

		#region Свойства
		#region UgoProperty
		[PropertyOrder(99)]
		[UgoProperty()]
		[Property(Text = PlatformLocalizationDictionary.Label,
				  Category = PlatformLocalizationDictionary.AdditionalInformation)]
		public string Label
		{
			get => _label;
			set
			{
				_label = value;
				TitleName = value;
			}
		}
		#endregion

		#region Property
		[PropertyOrder(100)]
		[Property(Text = PlatformLocalizationDictionary.DbType,
					Category = PlatformLocalizationDictionary.SpecAttribute,
					ReadOnly = true)]
		public string DbLtName => Lightings.Count > 0 ? Lightings[0].Db.DbName : "-";

		[PropertyOrder(101)]
		[Property(Text = WireCommonLocalizationDictionary.Lamps,
					Category = PlatformLocalizationDictionary.SpecAttribute,
					ReadOnly = true)]
		public int DbLightingCount => Lightings.Count;

		/// <summary>
		/// Sum of the lights' Pnom rounded to 3 decimals; for example, 0.1234 + 0.2 gives 0.323.
		/// Inom below is rounded to 2 decimals.
		/// </summary>
		[PropertyOrder(102)]
		[Property(Text = WireCommonLocalizationDictionary.Pnom,
					Category = PlatformLocalizationDictionary.SpecAttribute,
					ReadOnly = true)]
		public double ConsumerPnom
		{
			get
			{
				var pnom = 0.0;
				foreach (var lt in Lightings)
				{
					pnom += lt.ConsumerPnom;
				}

				return Math.Round(pnom, 3);
			}
		}
		[PropertyOrder(103)]
		[Property(Text = WireCommonLocalizationDictionary.Inom,
					Category = PlatformLocalizationDictionary.SpecAttribute,
					ReadOnly = true)]
		public double ConsumerInom
		{
			get
			{
				var inom = 0.0;
				foreach (var lt in Lightings)
				{
					inom += lt.ConsumerInom;
				}

				return Math.Round(inom, 2);
			}
		}
		/// <summary>
		/// Reads the first light's height, or 0 with no lights; setting it writes to every light,
		/// and with no lights the value is dropped. The phase, work mode and earthing properties
		/// follow the same pattern with their own defaults.
		/// </summary>
		[PropertyOrder(104)]
		[Property(Text = PlatformLocalizationDictionary.MountingHeight,
					Category = PlatformLocalizationDictionary.SpecAttribute,
					ReadOnly = true)]
		public double MountingHeight
		{
			get
			{
				if (Lightings.Count > 0)
				{
					return Lightings[0].MountingHeightMm;
				}
				return 0;
			}

			set
			{
				foreach (var lt in Lightings)
				{
					lt.MountingHeightMm = value;
				}
			}
		}

		[PropertyOrder(105)]
		[Property(Text = WireCommonLocalizationDictionary.PhaseValue,
					Category = PlatformLocalizationDictionary.SpecAttribute)]
		public ElPhaseEnum PhaseValPrp
		{
			get
			{
				if (Lightings.Count > 0)
				{
					return Lightings[0].PhaseValPrp;
				}

				return ElPhaseEnum.Single;
			}
			set
			{
				foreach (var lt in Lightings)
				{
					lt.PhaseValPrp = value;
				}
			}
		}
		[PropertyOrder(106)]
		[Property(Text = ElsLocalizationDictionary.WorkMode,
					Category = PlatformLocalizationDictionary.SpecAttribute)]
		public ElLtWorkMode WorkMode
		{
			get
			{
				if (Lightings.Count > 0)
				{
					return Lightings[0].WorkMode;
				}

				return ElLtWorkMode.NORMAL_MODE;
			}
			set
			{
				foreach (var lt in Lightings)
				{
					lt.WorkMode = value;
				}
			}
		}
		[PropertyOrder(107)]
		[Property(Text = WireCommonLocalizationDictionary.Earthing,
					Category = PlatformLocalizationDictionary.SpecAttribute)]
		public EarthingObjectMode EarthingMode
		{
			get
			{
				if (Lightings.Count > 0)
				{
					return Lightings[0].EarthingMode;
				}

				return EarthingObjectMode.PE_IS_FROM_N;
			}
			set
			{
				foreach (var lt in Lightings)
				{
					lt.EarthingMode = value;
				}
			}
		}

		#endregion
		#endregion

		#region Имплементация интерфейсов

		#region IWiredConsumer
		/// <summary>
		/// Recomputed from the children on every access, with no caching.
		/// </summary>
		public List<ElLighting> Lightings => GetChildren<ElLighting>();

		/// <summary>
		/// Keeps child order, with each light's entries in turn.
		/// </summary>
		public List<IConsumerData> GetConsumerData()
		{
			var cdCol = new List<IConsumerData>();

			foreach (var lt in Lightings)
			{
				cdCol.AddRange(lt.GetConsumerData());
			}

			return cdCol;
		}
		#endregion

		#region IStructureCompose
		/// <summary>
		/// The structure editor may not add, remove or reorder members of this complex.
		/// </summary>
		bool IStructureCompose.IsCanAddToObj => false;
		bool IStructureCompose.IsCanRemoveObj => false;
		bool IStructureCompose.IsCanUpObj => false;
		bool IStructureCompose.IsCanDownObj => false;

		public bool IsUseSubNodesInSpec => true;

		/// <summary>
		/// The base removal runs first, so the count already excludes the removed object; one or no
		/// remaining objects make the complex explode.
		/// </summary>
		public override void RemoveObjectFromComplex(ObjectId objectId)
		{
			base.RemoveObjectFromComplex(objectId);
			if (GetComplexObjList().Count <= 1)
			{
				ExplodeComplex();
			}
		}
		#endregion

		#endregion
	}
}
