/*
 * Numbers equipment marks in a net: marks are grouped first by runtime type and then by
 * TePosition, and each group is numbered on its own in node order.
 */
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
	/// Collects the marks of one runtime type, keyed by TePosition; a null position makes the
	/// dictionary lookup throw ArgumentNullException.
	/// </summary>
	private sealed class TeTypeRecord
	{
		private Dictionary<string, List<ITeInfoMark>> TeInfoMarks { get; } = new Dictionary<string, List<ITeInfoMark>>();


		internal void Add(ITeInfoMark infoMarkItem)
		{
			string tePosition = infoMarkItem.TePosition;
			if (!TeInfoMarks.TryGetValue(tePosition, out var marks))
			{
				marks = new List<ITeInfoMark>();
				TeInfoMarks.Add(tePosition, marks);
			}
			Guard.ThrowIf.Variable.IsNull(marks, "list");
			marks.Add(infoMarkItem);
		}

		internal void MarkObjects()
		{
			foreach (List<ITeInfoMark> marks in TeInfoMarks.Values)
			{
				// A position held by a single mark gets an empty number, while a shared one is
				// numbered from 1: three marks at one position become 1, 2 and 3.
				if (marks.Count == 1)
				{
					marks[0].TePositionNumber = string.Empty;
					continue;
				}
				for (int j = 0; j < marks.Count; j++)
				{
					marks[j].TePositionNumber = (j + 1).ToString();
				}
			}
		}
	}

	public void MarkEquipment(IAcadNet net)
	{
		Dictionary<Type, TeTypeRecord> recordsByType = new Dictionary<Type, TeTypeRecord>();
		foreach (INode node in net.Nodes.ToList())
		{
			if (node is ITeInfoMark teInfoMark)
			{
				if (!recordsByType.TryGetValue(teInfoMark.GetType(), out var typeRecord))
				{
					typeRecord = new TeTypeRecord();
					recordsByType.Add(teInfoMark.GetType(), typeRecord);
				}
				typeRecord.Add(teInfoMark);
			}
		}
		foreach (TeTypeRecord typeRecord in recordsByType.Values)
		{
			typeRecord.MarkObjects();
		}
	}
}
