/*
 * Wraps a trace segment to edit its canal and cable grooming in a modal tab dialog.
 * ShowProprtyPage builds the form, grooms the trace and fills the control, then shows the dialog.
 * When it closes, the canal volumes are copied back into the trace and the trace is saved. Each
 * property-grid edit repeats that save, regrooms the trace and reselects the previously selected
 * item by its grooming id. The canal property setters write into Trace.Canal and regroom. The view
 * is refreshed only while _caeTabForm is set. Marker members pass through to Trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.Identity;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using static Prisarix.ObjectLib.WireCommon.Traces.Trace.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Platform.FormExtension;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace
{
	public sealed class ScsCanalTraceWrapper<T> : IMarkableObject, IAutoCanalCountProvider, IScsCanalTraceWrapper where T : IAcadObject, IScsWireTraceSegment
	{
		/// <summary>
		/// Result of the latest Trace.DoGrooming. It is replaced on every regroom, and
		/// OnPropertyChanged uses it to store space properties.
		/// </summary>
		private GroomingItem _groomingItem;
		/// <summary>
		/// Set only for the duration of ShowProprtyPage. SaveVolumes and UpdateGrooming find the
		/// control through it, so outside the dialog they leave volumes and the view alone.
		/// </summary>
		private CaeTabForm? _caeTabForm;

		public ScsCanalTraceWrapper()
		{
			// Only the (trace, tabName) constructor gives a usable instance.
			throw new NotSupportedException();
		}

		public ScsCanalTraceWrapper(T trace, string tabName)
		{
			Trace = trace;
			TabName = tabName;
		}

		/// <summary>
		/// Null when the trace has no canal yet; most setters below return early in that case.
		/// </summary>
		public IScsCanal TraceCanal => Trace.Canal;

		/// <summary>
		/// Трассируемый объект
		/// </summary>
		public T Trace { get; }

		/// <summary>
		/// Название вкладки в редакторе трасс на которой отображается трассируемый объект
		/// </summary>
		public string TabName { get; set; }

		/// <summary>
		/// Grooming is created before UpdateGrooming fills the control. SaveVolumes runs after the
		/// dialog closes but while _caeTabForm is still set, because it reads the edited data from
		/// the tab control. The finally block clears the field so later setter calls do not reach a
		/// closed form.
		/// </summary>
		public void ShowProprtyPage()
		{
			try
			{
				using var form = new CaeTabForm();
				_caeTabForm = form;
				var cableGroomingControl = new CaeImagePropertyPageControl();
				cableGroomingControl.PropertyGridValueChanged += (o, args) =>
				{
					OnPropertyChanged(cableGroomingControl);
				};
				cableGroomingControl.SetTreeFilter(TraceElementsTreeFilter);
				form.AddTab(TabName, cableGroomingControl);
				// Also creates an empty canal first if the trace has none.
				CreateGrooming();
				UpdateGrooming();
				form.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
				SaveVolumes();
				Trace.Save();
				if (Trace is IObjectView objectView)
				{
					objectView.UpdateView(false);
				}
			}
			finally
			{
				_caeTabForm?.Dispose();
				_caeTabForm = null;
			}
		}

		/// <summary>
		/// The selection is read before regrooming because UpdateGrooming replaces the whole tree.
		/// Space properties are stored only when a space was selected. The same item is then found
		/// again in the new tree by matching its grooming id.
		/// </summary>
		private void OnPropertyChanged(CaeImagePropertyPageControl cableGroomingControl)
		{
			var oldSelectedObject = cableGroomingControl.GetSelected();
			if (oldSelectedObject is GroomingSpaceItem)
			{
				_groomingItem?.SaveSpacesProperties();
			}

			var lastSelectedObjectId = (oldSelectedObject as IGroomingItemIdProvider)?.GetGroomingItemId();

			SaveVolumes();
			Trace.Save();
			UpdateGrooming();
			cableGroomingControl.SelectItem(item => item is IGroomingItemIdProvider itemIdProvider && itemIdProvider.GetGroomingItemId().Equals(lastSelectedObjectId));
		}

		/// <summary>
		/// Replaces Trace.CanalVolumes with the volumes of every GroomingSpaceItem directly under
		/// the control's root. If there is no open form or no data, it returns before Clear, so
		/// existing volumes stay.
		/// </summary>
		private void SaveVolumes()
		{
			var result = (_caeTabForm?.GetTabControl(TabName) as CaeImagePropertyPageControl)?.GetData();
			if (result == null) return;
			Trace.CanalVolumes.Clear();
			foreach (var volume in result.Children
				.OfType<GroomingSpaceItem>()
				.SelectMany(s => s.Volumes)
			)
			{
				var scsCanalVolume = new ScsCanalVolume();
				volume.SaveDataTo(scsCanalVolume);
				Trace.CanalVolumes.Add(scsCanalVolume);
			}
		}

		/// <summary>
		/// Hides an item only when it is a linear space with zero or fewer actual cables and the
		/// application is Study or Manager. For example, an empty linear space in SCS stays
		/// visible.
		/// </summary>
		private bool TraceElementsTreeFilter(IItem item)
		{
			if (item is GroomingSpaceItem { SpaceType: GroomingSpaceTypeEnum.LINEAR, ActualCablesCount: <= 0 } &&
				(ApplicationInformation.ApplicationType == ApplicationTypeEnum.Study ||
				 ApplicationInformation.ApplicationType == ApplicationTypeEnum.Manager))
			{
				return false;
			}

			return true;
		}


		/// <summary>
		/// These four read-only canal fields show "-" unless the canal is a DB canal with a
		/// non-null Db.
		/// </summary>
		[DynamicPropertyFilter(typeof(IsScsCanalTraceWrapperDbCanal))]
		[PropertyOrder(1)]
		[Property(Text = PlatformLocalizationDictionary.Name, Category = WireCommonLocalizationDictionary.CANAL_TRACE, ReadOnly = true)]
		public string CanalMarking => IsDbCanal && TraceCanal.Db != null ? ((DbKit) TraceCanal.Db).DbName : "-";

		[DynamicPropertyFilter(typeof(IsScsCanalTraceWrapperDbCanal))]
		[PropertyOrder(3)]
		[Property(Text = PlatformLocalizationDictionary.Subname, Category = WireCommonLocalizationDictionary.CANAL_TRACE, ReadOnly = true)]
		public string CanalName => IsDbCanal && TraceCanal.Db != null ? TraceCanal.Db.DbNaming : "-";

		[DynamicPropertyFilter(typeof(IsScsCanalTraceWrapperDbCanal))]
		[PropertyOrder(4)]
		[Property(Text = PlatformLocalizationDictionary.Description, Category = WireCommonLocalizationDictionary.CANAL_TRACE, ReadOnly = true)]
		public string CanalDescription => IsDbCanal && TraceCanal.Db != null ? TraceCanal.Db.DbDescription : "-";

		/// <summary>
		/// The Application list limits this field to the SCS application.
		/// </summary>
		[DynamicPropertyFilter(typeof(IsScsCanalTraceWrapperDbCanal))]
		[PropertyOrder(5)]
		[Property(Text = WireCommonLocalizationDictionary.FIRE_PROOF_CABLE_SYSTEMS, Category = WireCommonLocalizationDictionary.CANAL_TRACE, ReadOnly = true,
			Application = new[] { ApplicationTypeEnum.SCS })]
		public string CanalFireProofSystems => IsDbCanal && TraceCanal.Db != null ? TraceCanal.Db.FireProofCableSystems : "-";


		/// <summary>
		/// True for any non-null canal whose runtime type is not exactly ScsCanal. A subclass of
		/// ScsCanal therefore counts as a DB canal.
		/// </summary>
		[Property(Visible = false)]
		public bool IsDbCanal
		{
			get
			{
				if (TraceCanal == null || TraceCanal.GetType() == typeof(ScsCanal)) return false;
				return true;
			}
		}

		#region Кабелепровод

		/// <summary>
		/// Returns 1 when there is no canal. The setter silently drops values above 300 and checks
		/// no lower bound, so 301 is ignored while 0 is stored.
		/// </summary>
		[PropertyOrder(143)]
		[DynamicPropertyFilter(typeof(IsScsCanalTraceWrapperCanalCount))]
		[Property(Text = WireCommonLocalizationDictionary.CANAL_COUNT, Category = WireCommonLocalizationDictionary.CANAL_TRACE)]
		[DynamicPropertyReadOnly(typeof(Canals.Canal.PropertyReadOnly.PropertyReadOnly.IsAutomaticCanalCount))]
		public int CanalCount
		{
			get => TraceCanal?.CanalCount ?? 1;
			set
			{
				if (value > 300)
					return;
				if (TraceCanal == null)
					return;
				TraceCanal.CanalCount = value;
				UpdateGrooming();
			}
		}

		/// <summary>
		/// Returns true when there is no canal.
		/// </summary>
		[PropertyOrder(142)]
		[DynamicPropertyFilter(typeof(IsScsCanalTraceWrapperCanalCount))]
		[Property(Text = WireCommonLocalizationDictionary.AUTO_CANAL_COUNT, Category = WireCommonLocalizationDictionary.CANAL_TRACE)]
		public bool AutoCanalCount
		{
			get => TraceCanal?.AutoCanalCount ?? true;
			set
			{
				if (TraceCanal == null)
					return;
				TraceCanal.AutoCanalCount = value;
				UpdateGrooming();
			}
		}

		/// <summary>
		/// Both restriction setters reset CanalCount to 1 before regrooming.
		/// </summary>
		[PropertyOrder(140)]
		[DynamicPropertyFilter(typeof(IsCanalTypeAreCableOrTube))]
		[Property(Text = WireCommonLocalizationDictionary.RESTRICTION_CABLES_IN_CANAL_TYPE, Category = WireCommonLocalizationDictionary.CANAL_TRACE)]
		public ScsRestrictionCablesInCanalEnum RestrictCablesType
		{
			get => TraceCanal?.RestrictCablesType ?? ScsRestrictionCablesInCanalEnum.BY_VOLUME;
			set
			{
                if (TraceCanal == null) return;
				TraceCanal.RestrictCablesType = value;
				TraceCanal.CanalCount = 1; // поменяли порядок в опиисании DynamicPropertyFilter не обновляется
				UpdateGrooming();
			}
		}

		[PropertyOrder(141)]
		[DynamicPropertyFilter(typeof(IsScsCanalTraceWrapperRestrictCablesCount))]
		[Property(Text = WireCommonLocalizationDictionary.RESTRICTION_CABLES_IN_CANAL_CYBLES_COUNT, Category = WireCommonLocalizationDictionary.CANAL_TRACE)]
		public int RestrictCablesCount
		{
			get => TraceCanal?.RestrictCablesCount ?? 1;
			set
			{
				if (TraceCanal == null)
					return;
				TraceCanal.RestrictCablesCount = value;
				TraceCanal.CanalCount = 1; // поменяли порядок в опиисании DynamicPropertyFilter не обновляется
				UpdateGrooming();
			}
		}

		/// <summary>
		/// Unlike the other canal setters, this one does not regroom.
		/// </summary>
		[DynamicPropertyFilter(typeof(IsScsCanalTraceWrapperDbCanal))]
		[Property(Text = WireCommonLocalizationDictionary.MOUNT_FREQ, Category = WireCommonLocalizationDictionary.CANAL_TRACE)]
		[PropertyOrder(130)]
		public double MountFreq
		{
			get => TraceCanal?.MountFreq ?? 1;
			set
			{
				if (TraceCanal == null)
					return;
				TraceCanal.MountFreq = value;
			}
		}

		#endregion

		#region Спецификация
		/// <summary>
		/// Reads and writes the canal's own IsSpec flag directly.
		/// </summary>
		[PropertyOrder(190)]
		[Property(Text = PlatformLocalizationDictionary.IncludeToSpecification, Category = PlatformLocalizationDictionary.InformationCategory)]
		public bool IsSpec
		{
			get => TraceCanal.IsSpec;
			set => TraceCanal.IsSpec = value;
		}
		#endregion

		/// <summary>
		/// Repairs a missing canal, clears the groomer's shared state, then grooms. It throws if
		/// grooming yields nothing.
		/// </summary>
		private void CreateGrooming()
		{
			CheckAndRepairTrace();
			WireGroomer.ResetGrooming();
			var groomingItem = Trace.DoGrooming();
			Guard.ThrowIf.Variable.IsNull(groomingItem, nameof(groomingItem));
			_groomingItem = groomingItem!;
		}

		private void CheckAndRepairTrace()
		{
			if(Trace.Canal is null)
				CwPlatform.ResolveNotNull<IEmptyTraceCanalCreatorService>().CreateEmptyTraceCanal(Trace);
		}

		/// <summary>
		/// Regrooms on every call, even without a dialog. With the dialog open, it builds a new
		/// root holding the grooming children first, then fitting children and then ElDbCase
		/// children, and hands that root to the control.
		/// </summary>
		public void UpdateGrooming()
		{
			WireGroomer.ResetGrooming();
			_groomingItem = Trace.DoGrooming()!;
			if (_caeTabForm == null)
				return;
			var root = new ScsWireTraceSegmentItem<T>(Trace);
			if(_groomingItem is not null)
				foreach (IItem child in _groomingItem.Children)
				{
					root.Children.Add(child);
				}
			if(Trace is not null)
			{
				foreach (var fitting in Trace.GetChildren<IAcadObject>(typeof(IFittingDataObject)))
				{
					var ch = new ScsCanalTraceItem<IAcadObject>(fitting);
					root.Children.Add(ch);
				}
			}
			if(Trace is not null)
			{
				foreach (var fitting in Trace.GetChildren<IAcadObject>(typeof(ElDbCase)))
				{
					var ch = new ScsCanalTraceItem<IAcadObject>(fitting);
					root.Children.Add(ch);
				}
			}
			((_caeTabForm.GetTabControl(TabName) as CaeImagePropertyPageControl)!)?.SetData(root);
		}

		#region IMarkableObject

		/// <summary>
		/// These members delegate to Trace unchanged, so markers live on the trace object.
		/// </summary>
		public MarkerValue GetMarkerValue(IMarker marker)
		{
			return Trace.GetMarkerValue(marker);
		}

		public void SetMarkerValue(IMarker marker, MarkerValue activeMarkerValue)
		{
			Trace.SetMarkerValue(marker, activeMarkerValue);
		}

		public void CopyMarkersFromObjectIfEmpty(IMarkableObject otherObject)
		{
			Trace.CopyMarkersFromObjectIfEmpty(otherObject);
		}

		public List<int> Markers => Trace.Markers;
		public List<int> MarkersValues => Trace.MarkersValues;

		#endregion
	}
}
