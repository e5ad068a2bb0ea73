/*
 * Groups the cables laid in a plan's grooming spaces into union items for a notes table.
 * FillCablesList must run after Spaces is set: it gathers every space's cables and merges those
 * sharing a container id, which is the out reference or, when that is null, the master reference,
 * into one item with a running count. Cables without any id stay as separate items.
 * CablesCollapsed then folds the Cables list again by database id and cable type, summing counts,
 * and is rebuilt on each read.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio.DocCore;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.SCS
{
	[NoteTable(Text = WireCommonLocalizationDictionary.FIELD_PLAIN_GROOMED_CABLES)]
	public sealed class PlainGroomedCables
	{
		/// <summary>
		/// Linear search for an item with the same DbId and CableType. On a miss it appends a new
		/// item with count zero, so the caller's addition gives the true total. Example: A with
		/// count 2 and B with count 3, sharing DbId and type, yield one item with count 5.
		/// </summary>
		private GroomingCableUnionItem GetGroupCableByDbId(ICollection<GroomingCableUnionItem>
			segments,
			IGroomingCableItem cable)
		{
			foreach (var uniteSegment in segments)
			{
				if (uniteSegment.Cable.DbId == cable.Cable.DbId && uniteSegment.Cable.CableType == cable.Cable.CableType)
				{
					return uniteSegment;
				}
			}

			var newUnite = new GroomingCableUnionItem(cable.Cable);
			newUnite.CableCount = 0;
			segments.Add(newUnite);
			return newUnite;
		}

		internal void FillCablesList()
		{
			// Cables is cleared first, so a repeated call rebuilds the list rather than appending
			// to it.
			Cables.Clear();
			var spaceCables = Spaces.SelectMany(s => s.GetSpaceCables()).ToList();
			var dic = new Dictionary<GlobalId, GroomingCableUnionItem>();
			foreach (var item in spaceCables)
			{
				if (item is null)
				{
					continue;
				}

				var id = GetCableId(item);
				if (id.IsNull)
				{
					Cables.Add(new GroomingCableUnionItem(item.Cable));
					continue;
				}

				if (!dic.TryGetValue(id, out var unionItem))
				{
					unionItem = new GroomingCableUnionItem(item.Cable);
					dic.Add(id, unionItem);
				}

				Guard.ThrowIf.Variable.IsNull(unionItem, nameof(unionItem));
				if (item is GroomingCableItem cableItem && item.Cable.CableCount > 1)
				{
					unionItem.CableIds.Add(cableItem.Id);
				}

				unionItem.CableCount++;
			}

			Cables.AddRange(dic.Values);
		}

		private GlobalId GetCableId(IGroomingCableItem cable)
		{
			var esCable = cable.Cable;
			var contId = esCable.OutIdRef.AcId;
			if (contId.IsNull)
				contId = esCable.MasterIdRef.AcId;
			return contId;
		}

		[NoteField(Text = WireCommonLocalizationDictionary.FIELD_NAME)]
		public string PlainName { get; set; }

		public List<GroomingSpaceItem> Spaces { get; set; }

		[NoteField(Text = WireCommonLocalizationDictionary.FIELD_CABLES_COLLAPSED)]
		public List<GroomingCableUnionItem> CablesCollapsed
		{
			get
			{
				var list = new List<GroomingCableUnionItem>();
				foreach (var item in Cables)
				{
					GetGroupCableByDbId(list, item).CableCount += item.CableCount;
				}

				return list;
			}
		}

		[NoteField(Text = WireCommonLocalizationDictionary.FIELD_CABLES)]
		public List<GroomingCableUnionItem> Cables { get; } = new List<GroomingCableUnionItem>();
	}
}
