/*
 * Holds one node's power calculation data for a supply object and drives one of several flows:
 * plain distribution, SP supply, RTM or TEP. Each Init method attaches the result groups its flow
 * needs as children, adds a fresh check container and registers the object as root result. The
 * matching Collect method then merges consumers and supplies from ChildData, and the matching
 * Calculate method computes totals for a pole count. Supply, RtmData and TepData throw until their
 * Init has run, so the order is Init, then Collect, then Calculate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.SP130;
using Prisarix.Studio.Tree;
using Prisarix.TEP;
using JetBrains.Annotations;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica.Calc
{
	public sealed class PcData : CaePcData
	{
		/// <summary>
		/// Child nodes whose consumers and supplies the Collect methods merge into this node; this
		/// class never fills the list itself.
		/// </summary>
		public List<PcData> ChildData { get; } = new List<PcData>();
		public ElCalcCheckContainer CheckContainer { get; private set; } = new ElCalcCheckContainer();

		public PhaseCountEnum PoleCount { get; private set; } = PhaseCountEnum.THREE;
		/// <summary>
		/// Set by SetMasterData; while it is null, GetMasterResultItem returns null.
		/// </summary>
		private PcResult _masterResult;
		/// <summary>
		/// Keyed by a result item of this tree, so the recursive search through the master tree
		/// goes through GetOrAdd for each item.
		/// </summary>
		private readonly Dictionary<PcResult, PcResult> _masterResultMap = new Dictionary<PcResult, PcResult>();

		/// <summary>
		/// Lower voltages are copied only when the calc object enables UseLowerU. BuildingType must
		/// be assigned before GetIsSpBuildingInputFider runs, because that method reads it.
		/// </summary>
		public PcData(IElSupplyObject calcObject, SpBuildingT11 buildingT11, BuildingTypeEnum buildingType, double ntpKc,
			PowerCalculationMode calcMode, PowerCalculationSeason season,
			ElPowerCalculator.CalcMode sectionCalculationMode) : base(calcObject, calcMode, season)
		{
			if (calcObject != null)
			{
				UseLowerU = calcObject.UseLowerU;

				if (UseLowerU)
				{
					LowerU1F = calcObject.LowerU1F;
					LowerU3F = calcObject.LowerU3F;
				}
			}

			BuildingT11 = buildingT11;
			BuildingType = buildingType;
			NtpKc = ntpKc;
			SectionCalculationMode = sectionCalculationMode;

			IsSpBuildingInputFider = GetIsSpBuildingInputFider();
		}

		public override void SetMasterData([NotNull] PcResult masResult)
		{
			_masterResult = masResult;
		}

		public override PcResult GetMasterResultItem(PcResult thisResultItem)
		{
			if (_masterResult == null)
			{
				return null;
			}

			return _masterResultMap.GetOrAdd(thisResultItem,
				() => FindMasterResultItem(_masterResult, thisResultItem));
		}

		/// <summary>
		/// Only an item of exactly the same runtime type qualifies, so a subclass instance never
		/// matches; the first descendant that also passes IsSameItemInData wins.
		/// </summary>
		private PcResult FindMasterResultItem([NotNull] IItemComposite masterResult, PcResult thisResultItem) =>
			masterResult.GetChildrenRecursively<PcResult>()
				.Where(item => item.GetType() == thisResultItem.GetType())
				.FirstOrDefault(item => item.IsSameItemInData(thisResultItem));

		public ElPowerCalculator.CalcMode SectionCalculationMode { get; }

		public override void InitDistribution()
		{
			ResetDistribution();
			CheckContainer = new ElCalcCheckContainer();
			Children.Add(Distribution);
			Children.Add(CheckContainer);

			SetRootResult(this);
		}

		/// <summary>
		/// Only nonresidential buildings take the regional coefficient from settings; every other
		/// type builds the supply with 1.
		/// </summary>
		public void InitSp(ProjectSettingsMode settingsMode)
		{
			var spCoef = 1d;
			if (BuildingType == BuildingTypeEnum.Nonresidential)
			{
				spCoef = settingsMode.RegionSpCoefficient;
			}

			_supply = new PcSupply(spCoef);
			CheckContainer = new ElCalcCheckContainer();
			Children.Add(_supply);
			Children.Add(CheckContainer);

			SetRootResult(this);
		}

		/// <summary>
		/// RTM also needs a supply, with coefficient 1. The equipment lists are created only here,
		/// so AddRtmEquipment and CollectRtmChildData need InitRtm to run first.
		/// </summary>
		public void InitRtm()
		{
			_rtmData = new RtmData();
			CheckContainer = new ElCalcCheckContainer();
			_supply = new PcSupply(1);
			RtmEquipment = new SortedList<ConsumerId, ElConsumerData>();
			RtmBriefEquipment = new SortedList<ConsumerId, ElConsumerData>();
			Children.Add(_rtmData);
			Children.Add(_supply);
			Children.Add(CheckContainer);

			SetRootResult(this);
		}

		public void InitTep()
		{
			_tepData = new TepGroup();
			CheckContainer = new ElCalcCheckContainer();
			Children.Add(_tepData);
			Children.Add(CheckContainer);

			SetRootResult(this);
		}

		private bool IsSpBuildingInputFider { get; }

		/// <summary>
		/// With no calc object, the building type from the constructor decides. Otherwise only an
		/// input fider that its shell owner lists in InputFiders qualifies, and the shell's
		/// building type replaces it. For example, an input fider of a hotel shell gives true, and
		/// a group fider gives false.
		/// </summary>
		[NotNull]
		private bool GetIsSpBuildingInputFider()
		{
			var buildingType = BuildingType;

			if (CalcObject != null)
			{
				if (!(CalcObject is ElFider fider) ||
				    fider.FiderType != FiderTypeEnum.INPUT_FIDER)
				{
					return false;
				}

				if (!(fider.MainOwner is IShell shell))
				{
					return false;
				}

				if (!shell.InputFiders.Contains(fider))
				{
					return false;
				}

				buildingType = shell.BuildingType;
			}

			switch (buildingType)
			{
				case BuildingTypeEnum.Dormitory:
				case BuildingTypeEnum.Hotel:
				case BuildingTypeEnum.MotelHostel:
				case BuildingTypeEnum.House:
				case BuildingTypeEnum.Farmstead:
					return true;
				default:
					return false;
			}
		}

		public BusShellTypeEnum BusRtmShellType { get; set; }

		public SpBuildingT11 BuildingT11 { get; }

		private double _ntpKc = 1d;

		/// <summary>
		/// Values outside (0, 1] fall back to 1: 0 or 1.2 become 1, while 0.85 is kept.
		/// </summary>
		public double NtpKc
		{
			get => _ntpKc;
			private set
			{
				if (value <= 0 || value > 1)
				{
					_ntpKc = 1;
					return;
				}

				_ntpKc = value;
			}
		}

		private PcSupply _supply;

		/// <summary>
		/// Throws until InitSp or InitRtm has created the supply.
		/// </summary>
		public PcSupply Supply
		{
			get
			{
				if (_supply == null)
				{
					throw new Exception("PcData: Supply is null");
				}

				return _supply;
			}
		}

		private RtmData _rtmData;

		public bool IsRtmData => _rtmData != null;

		public RtmData RtmData
		{
			get
			{
				if (_rtmData == null)
				{
					throw new Exception("PcData: RtmData is null");
				}

				return _rtmData;
			}
		}

		private TepGroup _tepData;
		public bool IsTepData => _tepData != null;

		public TepGroup TepData
		{
			get
			{
				if (_tepData == null)
				{
					throw new Exception("PcData: TepData is null");
				}

				return _tepData;
			}
		}

		/// <summary>
		/// Reserved and unused consumers are removed only after every child is merged, so the
		/// removals also cover consumers that came from children.
		/// </summary>
		public void CollectChildData()
		{
			foreach (var childData in ChildData)
			{
				CollectData(childData);
			}

			Supply.RemoveReservedConsumers();

			if (IsSpBuildingInputFider)
			{
				Supply.RemoveSpNotUsedOnBuildingInputEq();
			}
		}

		/// <summary>
		/// Takes only the consumers directly under the child's Distribution. The child's field is
		/// checked first because the Supply getter would throw for a child that has no supply.
		/// </summary>
		private void CollectData([NotNull] PcData child)
		{
			foreach (var consumerData in child.Distribution.Children.OfType<ElConsumerData>())
			{
				Supply.AddConsumer(consumerData);
			}

			if (child._supply != null)
			{
				Supply.AddSupply(child.Supply);
			}
		}

		public void Calculate(PhaseCountEnum poleCount)
		{
			// Records the pole count used by the latest calculation.
			PoleCount = poleCount;
			Supply.Calculate(poleCount);
		}

		public BuildingTypeEnum BuildingType { get; }

		public override IEnumerable<Enum> Images => new List<Enum> { Prisarix.Electrica.Calc.Images.PcData };

		public SortedList<ConsumerId, ElConsumerData> RtmEquipment { get; private set; }

		public SortedList<ConsumerId, ElConsumerData> RtmBriefEquipment { get; private set; }

		/// <summary>
		/// A duplicate ConsumerId is ignored, so the first entry added is kept.
		/// </summary>
		private void AddToRtmEquipment(ElConsumerData consumerData)
		{
			if (RtmEquipment.ContainsKey(consumerData.ConsumerId))
			{
				return;
			}

			RtmEquipment.Add(consumerData.ConsumerId, consumerData);
		}

		/// <summary>
		/// Same rule as the full list: the first entry for a ConsumerId is kept.
		/// </summary>
		private void AddToRtmBriefEquipment(ElConsumerData consumerData)
		{
			if (RtmBriefEquipment.ContainsKey(consumerData.ConsumerId))
			{
				return;
			}

			RtmBriefEquipment.Add(consumerData.ConsumerId, consumerData);
		}

		/// <summary>
		/// Consumers without tech equipment go into supply groups by category, and categories not
		/// listed below are dropped. Consumers with tech equipment go into the full or the brief
		/// equipment list.
		/// </summary>
		public void AddRtmEquipment(ElConsumerData consumerData)
		{
			if (consumerData.TechEquip == null)
			{
				switch (consumerData.ObjCategory)
				{
					// Emergency-mode lighting of these categories goes to emergency light only in
					// RTM mode; otherwise it counts as work light.
					case ElObjCategory.SCOBi:
					case ElObjCategory.LightReserveBase:
						if (consumerData.WorkMode == ElWorkMode.EMERGENCY_MODE &&
							PowerCalculationMode == PowerCalculationMode.RTM)
						{
							Supply.EmergencyGroup.EmergencyLight.AddConsumer(consumerData);
							return;
						}

						Supply.LightGroup.WorkLight.AddConsumer(consumerData);
						return;
					case ElObjCategory.EmergencyLight:
						Supply.EmergencyGroup.EmergencyLight.AddConsumer(consumerData);
						return;
					case ElObjCategory.SCOKi:
						Supply.LightGroup.WorkSocket.AddConsumer(consumerData);
						return;
					case ElObjCategory.FlatLight:
						Supply.LightGroup.WorkLight.AddConsumer(consumerData);
						return;
					case ElObjCategory.Inducer:
						Supply.PowerGroup.PowerLoad.AddConsumer(consumerData);
						return;
				}

				return;
			}

			// Equipment working as reserve always goes to the brief list, whatever its purpose.
			if (consumerData.TechEquip.WorkMode == BehaviourWorkEnum.Reserve)
			{
				AddToRtmBriefEquipment(consumerData);
				return;
			}

			// Continuous and part-continuous go to the full list. Once per day goes there only in
			// RTM mode, and once per week only in RT mode. Everything else goes to the brief list.
			switch (consumerData.TechEquip.PurposeWorkMode)
			{
				case PurposeWorkEnum.Continuous:
				case PurposeWorkEnum.PartContinuous:
					AddToRtmEquipment(consumerData);
					break;
				case PurposeWorkEnum.ContinuouslyOncePerDay:
					if (PowerCalculationMode == PowerCalculationMode.RTM)
					{
						AddToRtmEquipment(consumerData);
						return;
					}

					AddToRtmBriefEquipment(consumerData);
					break;
				case PurposeWorkEnum.ContinuouslyOncePerWeek:
					if (PowerCalculationMode == PowerCalculationMode.RT)
					{
						AddToRtmEquipment(consumerData);
						return;
					}

					AddToRtmBriefEquipment(consumerData);
					break;
				default:
					AddToRtmBriefEquipment(consumerData);
					break;
			}
		}

		/// <summary>
		/// A child's full list is routed again through AddRtmEquipment, so this node's mode rules
		/// apply. Its brief list is copied straight into the brief list. Its direct consumers and
		/// its supply and user group are merged, and the reserve check runs last so it sees
		/// everything collected.
		/// </summary>
		internal void CollectRtmChildData()
		{
			foreach (var childData in ChildData)
			{
				if (childData.RtmEquipment != null)
				{
					foreach (var consumerData in childData.RtmEquipment.Values)
					{
						AddRtmEquipment(consumerData);
					}
				}

				if (childData.RtmBriefEquipment != null)
				{
					foreach (var consumerData in childData.RtmBriefEquipment.Values)
					{
						AddToRtmBriefEquipment(consumerData);
					}
				}

				foreach (var consumerData in childData.Distribution.Children.OfType<ElConsumerData>())
				{
					AddRtmEquipment(consumerData);
				}

				if (childData._supply != null)
				{
					Supply.AddSupply(childData.Supply);
					Supply.UserGroup.AddCategory(childData.Supply.UserGroup);
				}
			}

			CheckReservedRtmEquipment();
		}

		/// <summary>
		/// Every entry reaches RtmEquipment only after a non-null TechEquip check, so TechEquip is
		/// not null here. Keys are gathered first because the SortedList cannot change while it is
		/// enumerated. For example, if part-continuous A reserves B and both are listed, A moves to
		/// the brief list and B stays; if each reserves the other, both move.
		/// </summary>
		private void CheckReservedRtmEquipment()
		{
			var keysToRemove = new List<ConsumerId>();

			foreach (var consumerData in RtmEquipment)
			{
				if (consumerData.Value.TechEquip.PurposeWorkMode == PurposeWorkEnum.PartContinuous &&
				    RtmEquipment.Any(equipment => equipment.Key != consumerData.Key
				                                  && consumerData.Value.TechEquip.ReservedListIds.Contains(equipment
					                                  .Value.TechEquip.UnicId)))
				{
					keysToRemove.Add(consumerData.Key);
				}
			}

			foreach (var consumerKey in keysToRemove)
			{
				if (RtmEquipment.TryGetValue(consumerKey, out var consumer))
				{
					RtmBriefEquipment[consumerKey] = consumer;
					consumer.IsReservedEquipFound = true;
				}

				RtmEquipment.Remove(consumerKey);
			}
		}

		/// <summary>
		/// The list values are handed to RtmData before any calculation. The supply is computed
		/// first; when it is visible, the light and power groups are added to this result, but only
		/// the emergency group's Pinst and Pinst_work are added. RtmData is then calculated with
		/// this node as context, totalled and added last.
		/// </summary>
		public void CalculateRtm(PhaseCountEnum poleCount, BusShellTypeEnum busType)
		{
			PoleCount = poleCount;
			RtmData.BusShellTypeMode = busType;
			RtmData.RtmEquipment = RtmEquipment.Values;
			RtmData.RtmBriefEquipment = RtmBriefEquipment.Values;
			Supply.Calculate(poleCount);

			if (Supply.IsVisible)
			{
				AddPwResult(Supply.LightGroup, poleCount);
				AddPwResult(Supply.PowerGroup, poleCount);
				Pinst += Supply.EmergencyGroup.Pinst;
				Pinst_work += Supply.EmergencyGroup.Pinst_work;
			}

			RtmData.Calculate(poleCount, this);
			RtmData.SetTotalResults();

			AddPwResult(RtmData, poleCount);
		}

		/// <summary>
		/// With tech equipment, its TEP category picks the bucket and None is dropped. Without it,
		/// flat light and inducers count as first category and everything else as light.
		/// </summary>
		public void AddTepConsumer(ElConsumerData consumer)
		{
			if (consumer.TechEquip != null)
			{
				switch (consumer.TechEquip.TepCategory)
				{
					case TepWorkModeEnum.None:
						break;
					case TepWorkModeEnum.Continuous:
						TepData.FirstCategory.AddConsumer(consumer);
						break;
					case TepWorkModeEnum.PartContinuous:
						TepData.SecondCategory.AddConsumer(consumer);
						break;
					case TepWorkModeEnum.Intermittent:
						TepData.ThirdCategory.AddConsumer(consumer);
						break;
					case TepWorkModeEnum.Periodic:
						TepData.ForthCategory.AddConsumer(consumer);
						break;
				}

				return;
			}

			switch (consumer.ObjCategory)
			{
				case ElObjCategory.FlatLight:
					TepData.FirstCategory.AddConsumer(consumer);
					break;
				case ElObjCategory.Inducer:
					TepData.FirstCategory.AddConsumer(consumer);
					break;
				default:
					TepData.LightCategory.AddConsumer(consumer);
					break;
			}
		}

		/// <summary>
		/// A child's category contents are merged only when the child has TEP data. Its direct
		/// consumers are still routed one by one, and the reserve flags are set after all children
		/// are merged.
		/// </summary>
		public void CollectTepChildData()
		{
			foreach (var childData in ChildData)
			{
				if (childData.IsTepData)
				{
					TepData.FirstCategory.AddCategory(childData.TepData.FirstCategory);
					TepData.SecondCategory.AddCategory(childData.TepData.SecondCategory);
					TepData.ThirdCategory.AddCategory(childData.TepData.ThirdCategory);
					TepData.ForthCategory.AddCategory(childData.TepData.ForthCategory);
					TepData.LightCategory.AddCategory(childData.TepData.LightCategory);
				}

				foreach (var consumerData in childData.Distribution.Children.OfType<ElConsumerData>())
				{
					AddTepConsumer(consumerData);
				}
			}

			CheckReservedTepEquipment();
		}

		/// <summary>
		/// Unlike the RTM check, this only sets IsReservedEquipFound; no consumer changes category.
		/// </summary>
		private void CheckReservedTepEquipment()
		{
			var list = new List<ConsumerId>();
			var equipList = TepData.Consumers;
			foreach (var consumerData in equipList)
			{
				var techEquip = consumerData.TechEquip;
				if (techEquip == null || techEquip.PurposeWorkMode != PurposeWorkEnum.PartContinuous)
				{
					continue;
				}

				if (equipList.Any(equipment => equipment.TechEquip != null && equipment != consumerData &&
				                               consumerData.TechEquip.ReservedListIds.Contains(equipment.TechEquip
					                               .UnicId)))
				{
					consumerData.IsReservedEquipFound = true;
				}
			}
		}

		/// <summary>
		/// Each category is calculated over its own children before TepData aggregates the five
		/// categories. The aggregate is then copied into this result.
		/// </summary>
		public void CalculateTep(PhaseCountEnum poleCount)
		{
			PoleCount = poleCount;
			TepData.FirstCategory.Calculate(false, TepData.FirstCategory.Children, poleCount);
			TepData.SecondCategory.Calculate(false, TepData.SecondCategory.Children, poleCount);
			TepData.ThirdCategory.Calculate(false, TepData.ThirdCategory.Children, poleCount);
			TepData.ForthCategory.Calculate(false, TepData.ForthCategory.Children, poleCount);
			TepData.LightCategory.Calculate(false, TepData.LightCategory.Children, poleCount);

			var categories = new List<PcResult>
			{
				TepData.FirstCategory,
				TepData.SecondCategory,
				TepData.ThirdCategory,
				TepData.ForthCategory,
				TepData.LightCategory
			};

			TepData.Calculate(categories, poleCount);

			SetDataFrom(TepData);
		}

		public PowerCalculationMode ReportCalculationMode { get; set; }
	}
}
