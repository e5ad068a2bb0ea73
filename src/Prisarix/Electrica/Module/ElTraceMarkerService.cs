/*
 * Names trace segments with sequential numbers. Segment flags are reset, each net group builds its
 * trace cache, and every cache record gets one number shared by its segments. The control ports'
 * own trace lists then continue the same counter. ScsTrace objects behind named segments receive
 * the number, are marked and are flagged as done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.Electrica.Localization;
using Prisarix.CAE.MarkService;
using Prisarix.SCS;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.Traces;

namespace Prisarix.Electrica.Module
{
	/// <summary> Маркировка участков трасс </summary>
	public sealed class ElTraceMarkerService
	{
		private readonly IElGroupBuilder _groupNetBuilderService;
		private readonly ICaeMarkableService _caeMarkableService;

		public ElTraceMarkerService(IElGroupBuilder groupNetBuilderService, ICaeMarkableService caeMarkableService)
		{
			Guard.ThrowIf.Argument.IsNull(groupNetBuilderService, nameof(groupNetBuilderService));
			Guard.ThrowIf.Argument.IsNull(caeMarkableService, nameof(caeMarkableService));
			_groupNetBuilderService = groupNetBuilderService;
			_caeMarkableService = caeMarkableService;
		}

		public void DoTraceMarking(IAcadNet net, bool needBuildNetGroups)
		{
			ResetScsTraces(net);
			// Builds groups or reads existing ones depending on the flag; ElMarkService passes
			// false after building them itself.
			var groups = needBuildNetGroups ? _groupNetBuilderService.BuildNetGroups(net) : _groupNetBuilderService.GetNetGroups(net);
			// Every segment starts unprocessed with the name "-", which any segment not reached by
			// naming keeps.
			ResetTraceSegments(net);
			var traceCashe = new List<TraceCasheRecord>();

			foreach (var group in groups)
				ProcessTraceSegments(@group, traceCashe);

			GiveTraceNames(net, traceCashe);
		}

		private void ResetScsTraces(IAcadNet net)
		{
			foreach (var node in net.Nodes)
			{
				if (!(node is ScsTrace trace)) continue;
				trace.IsTraceNamingDone = false;
			}
		}

		private void GiveTraceNames(IAcadNet net, IReadOnlyList<TraceCasheRecord> traceCashe)
		{
			// Numbering starts at 1 and is shared with ProcessPortTrace through ref, so with three
			// cache records the port segments continue from 4.
			var counter = 0;

			for (var i = 0; i < traceCashe.Count; i++)
			{
				counter++;

				foreach (var seg in traceCashe[i].Segments)
				{
					seg.TraceName = string.Format(ElectricaCoreLocalizationDictionary.Т_0_.GetLocalizedString(), counter);
					var scsTrace = seg.RealTrace as ScsTrace;
					if (scsTrace == null) continue;
					scsTrace.МarkSegmentNumber = counter.ToString();
					_caeMarkableService.MarkObject(scsTrace);
					scsTrace.IsTraceNamingDone = true;
				}
			}

			foreach (var node in net.Nodes)
			{
				var port = node as ElControlPort;

				if (port != null)
					ProcessPortTrace(ref counter, port);
			}
		}

		private void ProcessPortTrace(ref int counter, ElControlPort port)
		{
			TraceCasheRecord prevRecord = null;

			// Consecutive segments with equal TraceCasheRecord values share one number, and an
			// already processed segment breaks the run. Example: unprocessed segments A, A, B with
			// the counter at 3 become 4, 4, 5. A segment whose RealTrace is not an ScsTrace still
			// gets a name but does not become the previous record. If it also differed from that
			// record, the next segment always starts a new number.
			foreach (var seg in port.TraceList)
			{
				if (seg.IsNamedProcessed)
				{
					prevRecord = null;
					continue;
				}

				seg.IsNamedProcessed = true;
				var record = new TraceCasheRecord(seg);          // Запоминаем свойства участка трассы

				if (!record.Equals(prevRecord))
					prevRecord = null;

				if (prevRecord == null)
					counter++;

				var strRes = string.Format(ElectricaCoreLocalizationDictionary.Т_0_.GetLocalizedString(), counter);
				seg.TraceName = strRes;
				var scsTrace = seg.RealTrace as ScsTrace;
				if (scsTrace == null) continue;
				scsTrace.МarkSegmentNumber = counter.ToString();
				_caeMarkableService.MarkObject(scsTrace);
				scsTrace.IsTraceNamingDone = true;

				prevRecord = record;
			}
		}

		private void ResetTraceSegments(IAcadNet net)
		{
			foreach (var seg in net.Nodes.OfType<ITraceSegment>())
			{
				seg.IsNamedProcessed = false;
				seg.TraceName = "-";
			}
		}

		private void ProcessTraceSegments(ElGroupNet group, List<TraceCasheRecord> traceCashe)
		{
			group.BuildTraceCashe();
			traceCashe.AddRange(group.TraceCashe);
		}
	}
}
