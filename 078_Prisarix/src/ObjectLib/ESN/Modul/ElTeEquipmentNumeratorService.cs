using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Common.Nets;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.Utils;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.ESN.Modul;

[Component]
public sealed class ElTeEquipmentNumeratorService : IElTeEquipmentNumeratorService
{
	/// <summary>
	/// Groups marks of one concrete type by their position designation.
	/// </summary>
	private sealed class TeTypeRecord
	{
		private Dictionary<string, List<ITeInfoMark>> TeInfoMarks { get; } = new Dictionary<string, List<ITeInfoMark>>();


		internal void Add(ITeInfoMark infoMarkItem)
		{
			string tePosition = infoMarkItem.TePosition;
			if (!TeInfoMarks.TryGetValue(tePosition, out var value))
			{
				value = new List<ITeInfoMark>();
				TeInfoMarks.Add(tePosition, value);
			}
			Guard.ThrowIf.Variable.IsNull(value, "list");
			value.Add(infoMarkItem);
		}

		/// <summary>
		/// A designation held by a single object gets an empty number; shared designations are
		/// numbered 1, 2, 3 in the order the nodes were collected.
		/// </summary>
		internal void MarkObjects()
		{
			foreach (List<ITeInfoMark> value in TeInfoMarks.Values)
			{
				if (value.Count == 1)
				{
					value[0].TePositionNumber = string.Empty;
					continue;
				}
				for (int j = 0; j < value.Count; j++)
				{
					value[j].TePositionNumber = (j + 1).ToString();
				}
			}
		}
	}

	public void MarkEquipment(IAcadNet net)
	{
		Dictionary<Type, TeTypeRecord> dictionary = new Dictionary<Type, TeTypeRecord>();
		// Grouping is keyed by the runtime type, so different classes with the same position text
		// are numbered independently.
		foreach (INode item in net.Nodes.ToList())
		{
			if (item is ITeInfoMark teInfoMark)
			{
				if (!dictionary.TryGetValue(teInfoMark.GetType(), out var value))
				{
					value = new TeTypeRecord();
					dictionary.Add(teInfoMark.GetType(), value);
				}
				value.Add(teInfoMark);
			}
		}
		foreach (TeTypeRecord value2 in dictionary.Values)
		{
			value2.MarkObjects();
		}
	}
}
