/*
 * Collects report data for one object type: a list of id-and-name records and a separate list of
 * objects handed to an optional custom data provider. ContainsRecord builds the lookup name and
 * asks the comparer about it, AddRecord stores a record, and GetData turns the custom list into
 * rows.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Report.UgoList;
using Prisarix.Studio;

namespace Prisarix.CAE.Report.Ugo
{
	public sealed class TypeObjects
	{
        private readonly IRecordComparer _recordComparer;

		public List<SameObjectRecord> Objects
		{
			get;
		} = new List<SameObjectRecord>();

		public List<IAcadObject> CustomObjectList
		{
			get;
		} = new List<IAcadObject>();

		public TypeObjects(IRecordComparer recordComparer)
		{
			Guard.ThrowIf.Argument.IsNull(recordComparer, nameof(recordComparer));

		    _recordComparer = recordComparer;

		}

		/// <summary>
		/// Returns false without asking the comparer when no name resolves; ugoName is overwritten
		/// through out either way. Example: name "A" with mark type "B" is looked up as "A|B".
		/// </summary>
		public bool ContainsRecord(IAcadNode obj, int dbId, ref string ugoName)
		{
			if (!UgoListDataProvider.GetUgoName(obj, out ugoName))
				return false;

			var mark = obj as ITechnicalEquipConsumerMark;
			if (mark != null && !string.IsNullOrWhiteSpace(mark.MarkType))
				ugoName += "|" + mark.MarkType;

		    return _recordComparer.IsContains(Objects, dbId, ugoName);
		}

		public void AddRecord(int dbId, IAcadNode node, string ugoName)
		{
			Objects.Add(new SameObjectRecord
			{
				DbId = dbId,
				Obj = node,
				UgoName = ugoName
			});

			// Sorted after every append rather than once at the end, so Objects is ordered
			// whenever it is read.
			Objects.InsertionSort();
		}
        
		public bool HasCustomDataProvider()
		{
			return CustomDataProvider != null;
		}

		public IUgoListCustomDataProvider CustomDataProvider
		{
			get;
			set;
		}

		/// <summary>
		/// Without a provider this yields an empty list rather than null, so callers can enumerate
		/// it without checks.
		/// </summary>
		public IEnumerable<UgoDataRow> GetData()
		{
			return CustomDataProvider == null
				? new List<UgoDataRow>()
				: CustomDataProvider.GetRecordsData(CustomObjectList);
		}
	}
}
