/*
 * Models how cables fill one canal, as a tree node whose children are space items plus an optional
 * EMPTY space that is created on demand. The space items come from a factory, one set per canal
 * index. A fill run resets the spaces, lets the filler place the cable groups, then
 * FinalizeGrooming totals the areas and derives the fill coefficient. It writes any changed totals
 * back to the canal and mirrors the spaces into the parent trace segment's CanalSpaces list. The
 * property-grid properties read and write the canal directly and raise IsStructChanged. With
 * automatic canal count, spaces are added when the last one holds cables and are trimmed when they
 * stay empty.
 */
using DatabaseProxyComponent = Prisarix.CAE.Db.DatabaseProxyComponent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.CAE.Db;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using CanalPropertyReadOnly = Prisarix.ObjectLib.WireCommon.Canals.Canal.PropertyReadOnly.PropertyReadOnly;
using CanalPropertyVisible = Prisarix.ObjectLib.WireCommon.Canals.Canal.PropertyVisible.PropertyVisible;
using GroomingPropertyVisible = Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.PropertyVisible.PropertyVisible;

namespace Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model
{
	public sealed class GroomingItem : ItemCompositeSingleImage, IGroomingItemProvider, IAutoCanalCountProvider,
		ICanalTypeRestrict
	{
		/// <summary>
		/// All three dependencies are required. Assigning Canal at the end builds the initial space
		/// children, so the factory field must already be set by then.
		/// </summary>
		public GroomingItem([NotNull] IScsCanal canal, IGroomingSpaceItemFactory spaceItemFactory,
			IGroomingItemFiller filler) : base(ObjectLib.WireCommon.Db.Images.SCS_GROOMING_16x16)
		{
			Guard.ThrowIf.Argument.IsNull(filler, nameof(filler));
			Guard.ThrowIf.Argument.IsNull(canal, nameof(canal));
			Guard.ThrowIf.Argument.IsNull(spaceItemFactory, nameof(spaceItemFactory));
			_spaceItemFactory = spaceItemFactory;
			_filler = filler;
			Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.STRUCTURE_TN_TEXT
				.GetLocalizedString();
			Canal = canal;
			//
			IsCategorized = true;
		}

		readonly IGroomingSpaceItemFactory _spaceItemFactory;
		readonly IGroomingItemFiller _filler;

		IScsCanal _canal;
		/// <summary>
		/// Assigning a canal always discards the current children first. New spaces are built only
		/// for a non-null canal whose type is not NONE, so such a canal leaves the node with no
		/// spaces. The setter casts the canal directly to ICanalTypeRestrict, so a canal without
		/// that interface fails here with a cast error.
		/// </summary>
		IScsCanal Canal
		{
			get => _canal;
			set
			{
				Children.Clear();
				_canal = value;
				if (value == null || ((ICanalTypeRestrict)_canal).CanalType == ObjectLib.WireCommon.Db.DbWireCanals.ScsCanalTypeEnum.NONE)
					return;

				CreateSpaceItems();
			}
		}

		/// <summary>
		/// Space indexes passed to the factory are 1-based. For example, CanalCount 3 leads to
		/// calls with 1, 2 and 3, and every item returned by each call is appended in order.
		/// </summary>
		private void CreateSpaceItems()
		{
			for (int i = 0; i < _canal.CanalCount; i++)
			{
				_spaceItemFactory.CreateSpaceItems(_canal, (i + 1)).ForEach(Children.Add);
			}
		}

		#region Common Properties

		[PropertyOrder(100)]
		[Property(
			Text = PlatformLocalizationDictionary.DB_OBJECT,
			Category = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.STRUCTURE_PRP_CATEGORY,
			HasResetMenuItem = true,
			EditorType = typeof(Kit.Editors.SelectNotNullObjectEditor<CanalMountSystemSelector>))]
		public ObjectLib.WireCommon.Db.DbWireCanals.DbCanalMountSystem CanalMountSystem
		{
			get => Canal.Db;
			// Assigning the mount system the canal already references does nothing and does not
			// raise IsStructChanged. Otherwise the change goes through the static LinkService,
			// which must be set before this setter is used.
			set
			{
				if (ReferenceEquals(value, Canal.Db))
					return;

				LinkService.SetMountSystem(value, Canal);
				IsStructChanged = true;
			}
		}

		public ObjectLib.WireCommon.Db.DbWireCanals.DbCanalMountSystem SelectCanalMountSystem()
		{
			// Opens the database object selection restricted to DbCanalMountSystem. The result is
			// cast with as, so any other kind of result gives null.
			return CwPlatform.ResolveNotNull<CAE.Db.DatabaseProxyComponent.IDatabaseProxyComponent>()
				.SelectDbObject(typeof(ObjectLib.WireCommon.Db.DbWireCanals.DbCanalMountSystem), -1)
				as ObjectLib.WireCommon.Db.DbWireCanals.DbCanalMountSystem;
		}

		/// <summary>
		/// Метод укладки кабелей
		/// </summary>
		[PropertyOrder(101)]
		[DynamicPropertyFilter(typeof(CanalPropertyVisible.AppTypeIsElectrica))]
		[Property(
			Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.STRUCTURE_PRP_GROOMING_METHOD,
			Category = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.STRUCTURE_PRP_CATEGORY)]
		public GroomingMethodEnum GroomingMethod
		{
			// Outside the Electrica application type the getter reports NOT_SET whatever the canal
			// stores, while the setter still writes to the canal.
			get => ApplicationInformation.ApplicationType == Studio.ApplicationTypeEnum.Electrica
				? Canal.GroomingMethod
				: GroomingMethodEnum.NOT_SET;
			set
			{
				Canal.GroomingMethod = value;
				IsStructChanged = true;
			}
		}

		#endregion

		#region Tube Path Properties

		[PropertyOrder(107)]
		[Property(
			Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.PROPERTIES_CANAL_COUNT,
			Category = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.STRUCTURE_PRP_CATEGORY)]
		[DynamicPropertyFilter(typeof(CanalPropertyVisible.CanalTypeCableOrTube))]
		[DynamicPropertyReadOnly(typeof(CanalPropertyReadOnly.IsAutomaticCanalCount))]
		public int CanalCount
		{
			get => Canal.CanalCount;
			set
			{
				// Only the upper bound is checked. A value above 300 is dropped silently and does
				// not raise IsStructChanged. The space children are not rebuilt here.
				if (value > 300)
					return;

				Canal.CanalCount = value;
				IsStructChanged = true;
			}
		}

		[PropertyOrder(106)]
		[Property(
			Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.PROPERTIES_AT_COUNT,
			Category = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.STRUCTURE_PRP_CATEGORY)]
		[DynamicPropertyFilter(typeof(CanalPropertyVisible.CanalTypeCableOrTube))]
		public bool AutoCanalCount
		{
			// A MIXED canal always reads as not automatic, even if the flag stored on the canal is
			// true. The setter stores the flag regardless of type.
			get => ((ICanalTypeRestrict)Canal).CanalType != ObjectLib.WireCommon.Db.DbWireCanals.ScsCanalTypeEnum.MIXED
				&& ((IAutoCanalCountProvider)Canal).AutoCanalCount;
			set
			{
				((IAutoCanalCountProvider)Canal).AutoCanalCount = value;
				IsStructChanged = true;
			}
		}

		/// <summary>
		/// Тип ограничения количества вставляемых кабелей для формирования канала.
		/// </summary>
		[PropertyOrder(104)]
		[DynamicPropertyFilter(typeof(CanalPropertyVisible.CanalTypeCableOrTube))]
		[Property(
			Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.PROPERTIES_TUBE_RESTRICTION_TEXT,
			Category = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.STRUCTURE_PRP_CATEGORY)]
		public ScsRestrictionCablesInCanalEnum RestrictCablesType
		{
			get => ((ICanalTypeRestrict)Canal).RestrictCablesType;
			set
			{
				((ICanalTypeRestrict)Canal).RestrictCablesType = value;
				// Changing the restriction type resets the canal to a single canal, so a
				// previously computed count does not carry over.
				Canal.CanalCount = 1;
				IsStructChanged = true;
			}
		}

		/// <summary>
		/// Ограничительное количество кабелей.
		/// </summary>
		[PropertyOrder(105)]
		[DynamicPropertyFilter(typeof(GroomingPropertyVisible.CanalTypeCableOrTubeRestrictedByNumber))]
		[Property(
			Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.PROPERTIES_TUBE_RESTRICTION_COUNT,
			Category = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.STRUCTURE_PRP_CATEGORY)]
		public int RestrictCablesCount
		{
			get => Canal.RestrictCablesCount;
			set
			{
				Canal.RestrictCablesCount = value;
				// Like RestrictCablesType, a new restriction count also resets the canal count to
				// 1.
				Canal.CanalCount = 1;
				IsStructChanged = true;
			}
		}

		[Property(Visible = false)]
		public ObjectLib.WireCommon.Db.DbWireCanals.ScsCanalTypeEnum CanalType => ((ICanalTypeRestrict)Canal).CanalType;

		#endregion

		/// <summary>
		/// Сервис связи канала с системой монтажа из базы данных.
		/// </summary>
		public static IScsCanalDbLinkService LinkService { get; set; }

		/// <summary>
		/// Флаг наличия изменений элемента грутировка.
		/// </summary>
		public bool IsStructChanged { get; private set; }

		/// <summary>
		/// The order matters. ResetGrooming drops the previous EMPTY space and clears the cables,
		/// the filler places the groups into volumes, and FinalizeGrooming recomputes the totals
		/// from the new placement.
		/// </summary>
		public void AddCables(List<GroomingCableGroup> cableGroups, ScsCableVolumeAttachment cableVolumeAttachment)
		{
			ResetGrooming();
			_filler.AddCablesToVolumes(this, cableGroups, cableVolumeAttachment);
			FinalizeGrooming();
		}

		public void AddCablesAndFinalize([NotNull] List<GroomingCableGroup> cableGroups,
			[NotNull] ScsCableVolumeAttachment cableVolumeAttachment, [NotNull] IScsWireTraceSegment resultsOwner)
		{
			Guard.ThrowIf.Argument.IsNull(cableGroups, nameof(cableGroups));
			Guard.ThrowIf.Argument.IsNull(cableVolumeAttachment, nameof(cableVolumeAttachment));
			Guard.ThrowIf.Argument.IsNull(resultsOwner, nameof(resultsOwner));
			//
			AddCables(cableGroups, cableVolumeAttachment);
			// Taken before any trimming, so the tube-result writer can match the old spaces
			// against the remaining ones.
			var spacesBefore = GetChildren<GroomingSpaceItem>();
			RemoveUselessSpaces();
			SaveTubeResults(resultsOwner, spacesBefore);
			// The filling was worked out over the spaces before the empty ones were dropped: once
			// the canal count shrinks, it is worked out again over the spaces that stay.
			if (GetChildren<GroomingSpaceItem>().Count != spacesBefore.Count)
				FinalizeGrooming();
		}

		/// <summary>
		/// Runs only for MOUNTED_TUBE and SOLID_TUBE canals whose parent object is resultsOwner.
		/// AlignRecords and Write are both evaluated before the test, so Write runs even when
		/// alignment already reported a mismatch. The parent is modified if either call returns
		/// true.
		/// </summary>
		private void SaveTubeResults(IScsWireTraceSegment resultsOwner,
			List<GroomingSpaceItem> spacesBefore /*при инициализации может быть пустым*/)
		{
			//вызывается всегда в конце грунтировки
			//нужно сохранить выбор групп
			if (CanalType != ObjectLib.WireCommon.Db.DbWireCanals.ScsCanalTypeEnum.MOUNTED_TUBE &&
				CanalType != ObjectLib.WireCommon.Db.DbWireCanals.ScsCanalTypeEnum.SOLID_TUBE)
				return;

			if (!ReferenceEquals(Canal.ParentObject, resultsOwner))
				return;

			var spaces = GetChildren<GroomingSpaceItem>();
			var csp = resultsOwner.CanalSpaces;
			var dataIsNotAligned = TubeFillResultsWriter.AlignRecords(spacesBefore, spaces, csp);
			var dataHasChanged = TubeFillResultsWriter.Write(spaces, csp);
			if (dataIsNotAligned || dataHasChanged)
				Canal.ParentObject.Modify();
		}

		#region Grooming Properties

		/// <summary>
		/// Очистка результата грутировки.
		/// </summary>
		void ResetGrooming()
		{
			// Clearing the cached field makes GetOrCreateNoneSpace build a fresh EMPTY space on
			// the next run. This pairs with removing the old EMPTY child below.
			_noneSpace = null;
			foreach (var space in GetChildren<GroomingSpaceItem>())
			{
				if (space.SpaceType == GroomingSpaceTypeEnum.EMPTY)
				{
					Children.Remove(space);
				}
				else
				{
					space.ResetCables();
				}
			}

			CordN = 0;
		}

		/// <summary>
		/// Вычисление результата грутировки.
		/// </summary>
		void FinalizeGrooming()
		{
			// RECT, CIRCLE and LINEAR spaces add to the same three totals, and EMPTY spaces only
			// collect used area. For example, one RECT space with SpaceS 200, UsedSpace 50 and
			// MaxSpace 40 gives WorkS 200, UsedS 50 and AllowedS 80. Any other space type throws.
			WorkS = UsedS = AllowedS = 0;
			double noneSpaceS = 0;
			foreach (var spaceItem in GetChildren<GroomingSpaceItem>())
			{
				spaceItem.FinalizeGrooming();
				switch (spaceItem.SpaceType)
				{
					case GroomingSpaceTypeEnum.RECT:
					case GroomingSpaceTypeEnum.CIRCLE:
						WorkS += spaceItem.SpaceS;
						UsedS += spaceItem.UsedSpace;
						AllowedS += spaceItem.SpaceS * spaceItem.MaxSpace / 100;
						break;
					case GroomingSpaceTypeEnum.LINEAR:
						WorkS += spaceItem.SpaceS;
						UsedS += spaceItem.UsedSpace;
						AllowedS += spaceItem.SpaceS * spaceItem.MaxSpace / 100;
						break;
					case GroomingSpaceTypeEnum.EMPTY:
						noneSpaceS += spaceItem.UsedSpace;
						break;
					default:
						throw new System.ArgumentOutOfRangeException();
				}
			}
			

			if (noneSpaceS > 0)
				UsedS += noneSpaceS;

			FillCoef = 0;
			// With no working area the coefficient stays 0, which avoids a division by zero. In
			// the example above, 50 / 200 × 100 gives 25.
			if (WorkS > 0)
			{
				if (noneSpaceS > 0)
					FillCoef = ((WorkS + noneSpaceS) / WorkS) * 100;
				else
					FillCoef = (UsedS / WorkS) * 100;
			}

			FillCoef = System.Math.Round(FillCoef, 2);

			// Each total is written to the canal only when it differs: doubles are compared within
			// an epsilon and CordN exactly. Canal.Modify is then called at most once per run.
			var isChanges = false;
			if (!Canal.CordS.EqualsWithEpsilon(UsedS))
			{
				Canal.CordS = UsedS;
				isChanges = true;
			}

			if (Canal.CordN != CordN)
			{
				Canal.CordN = CordN;
				isChanges = true;
			}

			if (!Canal.Filling.EqualsWithEpsilon(FillCoef))
			{
				Canal.Filling = FillCoef;
				isChanges = true;
			}

			if (isChanges)
				Canal.Modify();

			// The colour follows FillCorrect, so any EMPTY space or any over-filled volume shows
			// the node in dark red.
			TextColor = FillCorrect ? CwColors.Green : CwColors.DarkRed;

			// The separators and the change notifications come last, because they read the totals
			// and the FillCoef set above.
			CalculateSeparators();

			OnTextChanged();
			OnTextColorChanged();
		}

		/// <summary>
		/// Вычисление гребенки разделения.
		/// </summary>
		private void CalculateSeparators()
		{
			// CreateCanalSpaces first brings the parent's CanalSpaces to the same length as the
			// space children, so both lists can be paired by index.
			CreateCanalSpaces();
			var rt = Canal.ParentObject as IScsWireTraceSegment;
			if (rt == null)
				return;

			var spaceItems = GetChildren<GroomingSpaceItem>();
			var spaces = rt.CanalSpaces;

			if (spaces.Count != spaceItems.Count)
				throw new System.Exception(ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary
					.STRUCTURE_ERROR_INCORRECT_FILL_CANAL_WITH_MULTIPLE_CABLES.GetLocalizedString());

			for (int i = 0; i < spaces.Count; i++)
			{
				spaces[i].GetData(spaceItems[i]);
				//
				int separatorCount = 0;
				int volumeCount = spaceItems[i].Volumes.Count;
				if (volumeCount > 1)
					separatorCount = volumeCount - 1;

				if (separatorCount != spaces[i].SeparatorCount)
					spaces[i].SeparatorCount = separatorCount;
			}

			// Reached only when the parent is a trace segment, and then the parent is always
			// marked modified, even if no separator count changed.
			Canal.ParentObject.Modify();
		}

		#endregion

		#region Operations

		/// <summary>
		/// Follows the same pairing as CalculateSeparators but calls SetData on each canal space,
		/// where CalculateSeparators calls GetData.
		/// </summary>
		public void SaveSpacesProperties()
		{
			CreateCanalSpaces();
			var rt = Canal.ParentObject as IScsWireTraceSegment;
			if (rt == null)
				return;

			var spaceItems = GetChildren<GroomingSpaceItem>();
			var spaces = rt.CanalSpaces;

			if (spaces.Count != spaceItems.Count)
				throw new System.Exception(ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary
					.STRUCTURE_ERROR_INCORRECT_FILL_CANAL_WITH_MULTIPLE_CABLES.GetLocalizedString());

			for (int i = 0; i < spaces.Count; i++)
			{
				spaces[i].SetData(spaceItems[i]);
			}

			Canal.ParentObject.Modify();
		}

		/// <summary>
		/// Pads or trims the parent's CanalSpaces to the number of space children. New entries are
		/// initialised from the item at the same index and mark the parent modified each time.
		/// Extra entries are removed from the end. Every entry is then relabelled from its paired
		/// item.
		/// </summary>
		private void CreateCanalSpaces()
		{
			var rt = Canal.ParentObject as IScsWireTraceSegment;
			if (rt == null)
				return;
			//
			var spaceItems = GetChildren<GroomingSpaceItem>();
			var spaces = rt.CanalSpaces;
			//
			while (spaces.Count < spaceItems.Count)
			{
				var canalSpace = new ScsCanalSpace();
				canalSpace.SetData(spaceItems[spaces.Count]);
				spaces.Add(canalSpace);
				Canal.ParentObject.Modify();
			}

			while (spaces.Count > spaceItems.Count) spaces.RemoveAt(spaces.Count - 1);

			for (var i = 0; i < spaces.Count; i++)
			{
				spaces[i].SetLabel(spaceItems[i]);
			}

			if (spaces.Count != spaceItems.Count)
				throw new System.Exception(ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary
					.STRUCTURE_ERROR_INCORRECT_FILL_CANAL_WITH_MULTIPLE_CABLES.GetLocalizedString());
		}

		#endregion

		/// <summary>
		/// The displayed text is always built from the current FillCoef through the localized
		/// template.
		/// </summary>
		public override string Text => string.Format(
			ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.STRUCTURE_TN_PRP_FILL_VALUE_TEXT
				.GetLocalizedString(),
			DoubleParser.ToString(FillCoef, null));

		/// <summary>
		/// Reset to 0 by ResetGrooming and compared with the canal's value in FinalizeGrooming.
		/// </summary>
		public int CordN { get; set; }

		[PropertyOrder(100)]
		[Property(
			Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary
				.STRUCTURE_TN_PRP_RESULT_COEFFICIENT_TEXT,
			Category = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.STRUCTURE_TN_PRP_CATEGORY)]
		public double FillCoef { get; private set; }

		[PropertyOrder(101)]
		[Property(
			Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary
				.STRUCTURE_TN_PRP_RESULT_COEFFICIENT_IS_CORRECT,
			Category = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.STRUCTURE_TN_PRP_CATEGORY)]
		public bool FillCorrect =>
			GetSpaces().All(space => space.SpaceType != GroomingSpaceTypeEnum.EMPTY &&
				space.Volumes.All(v => v.MaxSpace >= v.FillCoef));

		private double UsedS { get; set; }

		[PropertyOrder(102)]
		[Property(
			Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary
				.STRUCTURE_TN_PRP_RESULT_USED_S,
			Category = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.STRUCTURE_TN_PRP_CATEGORY,
			ReadOnly = true)]
		public double UsedSPrp => System.Math.Round(UsedS, 2);

		private double WorkS { get; set; }

		[PropertyOrder(103)]
		[Property(
			Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary
				.STRUCTURE_TN_PRP_RESULT_AVAILIABLE_S,
			Category = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.STRUCTURE_TN_PRP_CATEGORY,
			ReadOnly = true)]
		public double WorkSPrp => System.Math.Round(WorkS, 2);

		private double AllowedS { get; set; }

		[PropertyOrder(104)]
		[Property(
			Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary
				.STRUCTURE_TN_PRP_RESULT_ALLOWED_S,
			Category = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.STRUCTURE_TN_PRP_CATEGORY,
			ReadOnly = true)]
		public double AllowedSPrp => System.Math.Round(AllowedS, 2);

		/// <summary>
		/// Returns a new space only when the node has children, automatic count is on, and the last
		/// child is a space that already holds cables. The count is then incremented and the
		/// factory is asked for that new index. Every other case returns null, as does a factory
		/// that yields nothing.
		/// </summary>
		public GroomingSpaceItem CreateNewSpace()
		{
			if (Children.Count > 0 && AutoCanalCount)
			{
				// Проверка заполненности последнего пространства канала
				if (Children[Children.Count - 1] is GroomingSpaceItem spaceItem && spaceItem.ActualCablesCount > 0)
				{
					_canal.CanalCount++;
					var spaces = _spaceItemFactory.CreateSpaceItems(_canal, _canal.CanalCount);
					spaces.ForEach(Children.Add);

					if (spaces.Any())
						return spaces.First();
				}
			}

			return null;
		}

		/// <summary>
		/// Volumes are grouped by label and each group is matched to the space with that
		/// SpaceLabel. A label with no matching space stops the whole loop. A group smaller than
		/// the space's current volume set is skipped. Otherwise the space's volumes are replaced by
		/// the group and its child ids are renumbered.
		/// </summary>
		public void SyncronizeVolumes(List<ScsCanalVolume> volumes)
		{
			foreach (var group in volumes.GroupBy(v => v.Label))
			{
				var space = GetSpaceItem(group.First().Label);
				if (space == null)
					return;

				if (group.Count() < space.Volumes.Count)
					continue;

				space.ClearVolumes();
				group.ForEach(space.AddVolume);
				space.UpdateChildId();
			}
		}

		/// <summary>
		/// Searches the volumes of all spaces in child order and returns the first label match, or
		/// null.
		/// </summary>
		public GroomingVolumeItem GetVolumeItem(string label) =>
			GetVolumes().FirstOrDefault(item => item.VolumeLabel == label);

		private GroomingSpaceItem GetSpaceItem(string label) => GetSpaces().FirstOrDefault(item => item.SpaceLabel == label);

		[NotNull]
		public List<GroomingSpaceItem> GetSpaces() => GetChildren<GroomingSpaceItem>();

		[NotNull]
		private ReadOnlyCollection<GroomingVolumeItem> GetVolumes()
		{
			return GetSpaces().SelectMany(s => s.Volumes).ToList().AsReadOnly();
		}

		GroomingItem IGroomingItemProvider.StructItem => this;

		GroomingSpaceItem _noneSpace;
		/// <summary>
		/// At most one EMPTY space exists between resets. It is created lazily, appended as the
		/// last child, and cached until ResetGrooming clears it.
		/// </summary>
		public GroomingSpaceItem GetOrCreateNoneSpace()
		{
			if (_noneSpace != null)
				return _noneSpace;

			_noneSpace = new GroomingSpaceItem(GroomingSpaceTypeEnum.EMPTY, 100);
			Children.Add(_noneSpace);
			return _noneSpace;
		}

		internal List<GroomingSpaceItem> GetSpacesByPlainName(string plainName) => GetChildren<GroomingSpaceItem>()
			.Where(space => space.PlainName == plainName)
			.ToList();

		/// <summary>
		/// Has an effect only with automatic count. The EMPTY space is not counted, and a single
		/// remaining space is always kept. For example, 4 spaces of which 2 hold no cables leave 2
		/// spaces and CanalCount 2. If every space is empty, including the case of no spaces at
		/// all, a fresh space for index 1 is created and the count becomes 1.
		/// </summary>
		public void RemoveUselessSpaces()
		{
			if (!AutoCanalCount)
				return;

			var allSpaces = Children.OfType<GroomingSpaceItem>().Where(s => s != _noneSpace).ToList();
			if (allSpaces.Count == 1)
				return;

			var spacesToRemove = allSpaces.Where(s => s.ActualCablesCount == 0).ToList();
			spacesToRemove.ForEach(s => Children.Remove(s));

			if (allSpaces.Count == spacesToRemove.Count)
			{
				_spaceItemFactory.CreateSpaceItems(_canal, 1).ForEach(Children.Add);
				Canal.CanalCount = 1;
			}
			else
				Canal.CanalCount = allSpaces.Count - spacesToRemove.Count;
		}
	}
}
