/*
 * Keeps the visibility filters for markers. MarkersFilters holds one record per marker Id and
 * value Id, and NotDefinedFilters holds one record per marker Id for objects that have no value.
 * GenerateEditorWrappers builds a checkable tree whose leaves wrap these same record objects,
 * adding any that are missing, and ShowObject reads them to decide whether an object is visible.
 * Save and Load write and read the whole object as XML in a file beside the document. Load
 * replaces both lists, so wrappers generated before a Load point at records that are no longer
 * used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.Report.Markers
{
	/// <summary>
	/// Информация о фильтрах маркеров.
	/// </summary>
	[Component(Singletone = false)]
	public sealed class MarkersFiltersInfo : IMarkersFiltersInfo
	{
		/// <summary>
		/// Supplies the marker list for both the editor tree and ShowObject.
		/// </summary>
		private readonly IMarkerManager _markerManager;

		/// <summary>
		/// Фильтры маркеров.
		/// </summary>
		public List<MarkerFilterRecord> MarkersFilters { get; set; } = new List<MarkerFilterRecord>();

		/// <summary>
		/// Записи о не включенных/не определенных фильтрах.
		/// </summary>
		public List<MarkerFilterRecord> NotDefinedFilters { get; set; } = new List<MarkerFilterRecord>();
		
        /// <summary>
        ///     Конструктор.
        /// </summary>
        public MarkersFiltersInfo()
        {
            // XmlSerializer builds instances through this parameterless constructor, so
            // deserialized copies also resolve their manager from the platform.
            _markerManager = CwPlatform.ResolveNotNull<IMarkerManager>();
        }
		
		/// <inheritdoc />
		public MarkersFiltersInfo(IMarkerManager markerManager)
		{
			Guard.ThrowIf.Argument.IsNull(markerManager, nameof(markerManager));
			_markerManager = markerManager;
		}

		/// <summary>
		/// Сгенерировать коллекцию оболочек для редактора маркеров.
		/// </summary>
		public List<Kit.CheckableItem.ICheckableItem> GenerateEditorWrappers()
		{
			var wrapper =
				new MarkerTreeWrapper
				{
					Text = CadToolwareLocalizationDictionary.Маркеры.GetLocalizedString()
				};
			
			// Only the root node's PropertyChanged is forwarded as FiltersChanged.
			wrapper.PropertyChanged += (sender, args) => FiltersChanged?.Invoke(this, EventArgs.Empty);

			// Markers with no values get no branch in the tree.
			foreach (var marker in _markerManager.Markers.Where(m => m.MarkerValues.Any()))
			{
				var markerWrapper =
					new MarkerTreeWrapper
					{
						Text = marker.Name
					};
							
				// The "not set" leaf goes first, followed by one leaf for each marker value.
				markerWrapper.Children.Add(CreateNotDefinedFilterWrapper(marker));	
				
				marker.MarkerValues.ForEach(
					mv => markerWrapper.Children.Add(CreateFilterWrapperOrGetExisted(marker, mv, MarkersFilters)));
				
				wrapper.Children.Add(markerWrapper);
			}
			
			return new List<Kit.CheckableItem.ICheckableItem> {wrapper};
		}

		/// <summary>
		/// Событие изменения фильтра.
		/// </summary>
		public event EventHandler? FiltersChanged;

		/// <summary>
		/// Reuses the marker's NotDefinedFilters record when one exists. Otherwise it creates a
		/// value with Id -1 and lets the shared helper add a matching record to NotDefinedFilters.
		/// </summary>
		private MarkerFilterRecordWrapper CreateNotDefinedFilterWrapper(IMarker marker)
		{
			var alreadyExist = 
				NotDefinedFilters.FirstOrDefault(f => f.Id == marker.Id);
			
			if (alreadyExist != null)
				return new MarkerFilterRecordWrapper(alreadyExist)
				{
					Text = CaeProjectLocalizationDictionary.НеЗадано.GetLocalizedString()
				};
			
			var notDefinedMarkerValue = new MarkerValue {Id = -1, Name = CaeProjectLocalizationDictionary.НеЗадано.GetLocalizedString()};
			
			return CreateFilterWrapperOrGetExisted(marker, notDefinedMarkerValue, NotDefinedFilters);
		}

		private static MarkerFilterRecordWrapper CreateFilterWrapperOrGetExisted(IMarker marker, MarkerValue markerValue, List<MarkerFilterRecord> records)
		{
			// A record is matched on the pair (marker Id, value Id). A new record starts with Show
			// = true, so values seen for the first time are visible, and the Contains check adds
			// only new records, which keeps the list free of duplicates.
			var record = records.FirstOrDefault(mf => mf.Id == marker.Id && mf.ValueId == markerValue.Id)
							 ??
							 new MarkerFilterRecord {Id = marker.Id, ValueId = markerValue.Id, Show = true};

			if (!records.Contains(record))
				records.Add(record);
			
			return new MarkerFilterRecordWrapper(record)
			{
				Text = markerValue.Name
			};
		}

		/// <inheritdoc />
		public bool ShowObject(IMarkableObject markableObject) =>
			_markerManager.Markers.All(m => ShowMarkerValue(m, markableObject.GetMarkerValue(m)));

		/// <inheritdoc />
		public void SetMarkersToObject(IMarkableObject markableObject)
		{
			// Objects that are already in the database (an IAcadObject with a non-null AcId) are
			// left unchanged.
			if (markableObject is IAcadObject { AcId.IsNull: false })
				return;
			
			// Every shown filter contributes its marker Id, so a marker is repeated once for each
			// of its shown values. For example, marker 5 with values 1 and 2 both shown adds 5,5
			// to Markers and 1,2 to MarkersValues, and the two lists stay aligned by position.
			var markers = 
				MarkersFilters
					.Where(mf => mf.Show)
					.Select(mf => mf.Id);
			
			markableObject.Markers?.AddRange(markers);
			
			var markerValues =
				MarkersFilters
					.Where(mf => mf.Show)
					.Select(mf => mf.ValueId);
			
			markableObject.MarkersValues?.AddRange(markerValues);
		}

		/// <summary>
		/// Сохранить фильтры в файл.
		/// </summary>
		public void Save(string fileName)
		{
			// Every failure is swallowed, including an empty path from
			// GenerateMarkersFiltersInfoPath; in that case nothing is written.
			try
			{
				var serializer = new System.Xml.Serialization.XmlSerializer(typeof(MarkersFiltersInfo));
				using var writer = new System.IO.StreamWriter(GenerateMarkersFiltersInfoPath(fileName));
				serializer.Serialize(writer, this);
			}
			catch
			{
				// ignored
			}
		}
		
		/// <summary>
		/// Загрузить фильтры из файла.
		/// </summary>
		public void Load(string name)
		{
			// The lists are cleared before reading, so a missing or unreadable file leaves empty
			// filters and not the previous ones.
			MarkersFilters = new List<MarkerFilterRecord>();
			NotDefinedFilters = new List<MarkerFilterRecord>();
			
			try
			{
				var serializer = new System.Xml.Serialization.XmlSerializer(typeof(MarkersFiltersInfo));
				
				if (!System.IO.File.Exists(GenerateMarkersFiltersInfoPath(name)))
					return;
				
				using var reader = new System.IO.StreamReader(GenerateMarkersFiltersInfoPath(name));
				
					if (serializer.Deserialize(reader) is MarkersFiltersInfo markersFiltersInfo)
						{
							MarkersFilters = markersFiltersInfo.MarkersFilters;
							NotDefinedFilters = markersFiltersInfo.NotDefinedFilters;
						}
			}
			catch
			{
				// ignored
			}
		}
		
		/// <summary>
		/// Example: "C:\p\plan.dwg" gives "C:\p\planFiltersInfo.xml". If the directory or the file
		/// name is empty, the result is an empty string.
		/// </summary>
		private string GenerateMarkersFiltersInfoPath(string documentPath)
		{
			var directory = System.IO.Path.GetDirectoryName(documentPath);
			var fileName = System.IO.Path.GetFileNameWithoutExtension(documentPath);

			if (string.IsNullOrEmpty(directory) || string.IsNullOrEmpty(fileName))
				return string.Empty;
			
			var filePathWoExtension = OS.PathCombiner.Combine(directory, fileName);
			
			if (string.IsNullOrEmpty(filePathWoExtension))
				return string.Empty;
			
			return filePathWoExtension + "FiltersInfo.xml";
		}
		
		/// <summary>
		/// A value with no filter record is shown. A null value is checked against the marker's
		/// NotDefinedFilters record.
		/// </summary>
		private bool ShowMarkerValue(IMarker marker, MarkerValue? markerValue)
		{
			// If every filter of this marker is off, the marker does not filter at all. Unchecking
			// everything therefore shows all objects.
			if (AllMarkerFiltersNotDefined(marker))
				return true;
			
			var filter = markerValue == null
				? NotDefinedFilters.FirstOrDefault(mf => mf.Id == marker.Id)
				: MarkersFilters.FirstOrDefault(mf => mf.Id == marker.Id && mf.ValueId == markerValue.Id);
			
			return filter == null || filter.Show;
		}

		/// <summary>
		/// True when the not-defined record is missing or hidden and every value record of the
		/// marker is hidden. A marker with no value records also returns true, because All on an
		/// empty sequence is true.
		/// </summary>
		private bool AllMarkerFiltersNotDefined(IMarker marker)
		{
			var notDefinedFilter = NotDefinedFilters.FirstOrDefault(mf => mf.Id == marker.Id);
			
			if (notDefinedFilter is {Show: true})
				return false;
			
			return MarkersFilters.Where(mf => mf.Id == marker.Id).All(mv => !mv.Show);
		}
	
	}
}
