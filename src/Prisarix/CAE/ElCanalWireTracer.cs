/*
 * Rebuilds the power-cable contents of trace segments from feeder cable tables. CollectFiderTraces
 * gathers the distinct traces that each feeder's cables pass through. FillTraceWireInfo resets
 * each of those segments, appends one cable entry per segment cable and records the busiest
 * conductor count. The canal filler service can then fill canals from the same traces. Afterwards
 * each trace is passed through Clear and marked modified when Clear returns true. RetraceWires
 * also resets every trace segment in the net beforehand, so segments that no feeder reaches still
 * go through Clear.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model;
using Prisarix.Common.Nets;
using Prisarix.Database;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Prisarix.CAE
{
	// ReSharper disable once UnusedType.Global
	[Component]
	public class ElCanalWireTracer : CwComponent, ICanalWireTracer
	{
		/// <summary>
		/// Used only when canal filling is requested.
		/// </summary>
		private readonly IScsCanalFillerService _scsCanalFillerService;

		public ElCanalWireTracer(IScsCanalFillerService scsCanalFillerService)
		{
			Guard.ThrowIf.Argument.IsNull(scsCanalFillerService, nameof(scsCanalFillerService));
			_scsCanalFillerService = scsCanalFillerService;
		}

		private IEnumerable<ITraceObject> TraceWiresInternal(ICaeFider fider, Boolean isCalcCanalFilling)
		{
			ICollection<ITraceObject> traces = CollectFiderTraces(fider);
			foreach (ITraceObject trace in traces)
			{
				FillTraceWireInfo(trace);
			}

			// Canal filling runs only after every trace of the feeder has its cable entries
			// appended.
			if (isCalcCanalFilling)
				_scsCanalFillerService.FillCanals(traces);

			return traces;
		}

		private void FillTraceWireInfo(ITraceObject trace)
		{
			IScsWireTraceSegment segment = trace as IScsWireTraceSegment;
			if (segment == null)
				return;

			segment.Reset(ApplicationTypeEnum.Electrical, CableTypeEnum.POWER);

			List<ITraceSegment> tsegs = trace.Segments;

			if (tsegs.Count == 0)
				return;

			// A cable running on through several segments is listed in each of them, so the trace
			// takes the conductor count of its busiest segment.
			Int32 threadNumber = 0;
			foreach (ITraceSegment tseg in tsegs)
			{
				if (tseg == null)
					continue;
				Int32 wireCount = 0;
				// ReSharper disable once PossibleNullReferenceException
				foreach (ScsCableContainer canal in tseg.Content<WireTraceSegmentData>().CabelContainers)
				{
					foreach (ElGroupCable segCable in canal.SegmentCabels)
					{
						if (segCable.CableRef == null)
							continue;
						ElWire dbWire = segCable.CableRef.DbWire as ElWire;
						// When the cable reference has no database wire, the entry falls back to
						// ElWire.EmptyObjRef cast to ElWire.
						ElWire wire = dbWire ?? (ElWire.EmptyObjRef as ElWire);
						// The previous entry's marking and auto-marking flag carry over into the
						// new entry. With no previous entry, the marking is empty and auto marking
						// is on. The new entry then replaces SegmentCable.
						segCable.SegmentCable = segment.AppendCable(new CableSettings
						{
							AppType = ApplicationTypeEnum.Electrical,
							ConType = CableTypeEnum.POWER,
							SegId = tseg.SegmentId,
							MasterId = segCable.FiderId,
							OutId = segCable.Cabel.CabelId,
							Cable = wire,
							CableCount = segCable.CableRef.CabelNumber,
							CabelMarking = segCable.SegmentCable != null ? segCable.SegmentCable.Marking : String.Empty,
							IsAutoMarking = segCable.SegmentCable == null || segCable.SegmentCable.IsDoMarking
						});
						// The conductor count is the wire's L plus PEN conductors, or the thread
						// data count when there is no database wire. Example: 3 L plus 1 PEN with
						// CabelNumber 2 adds 8.
						Int32 curcount = dbWire != null ? dbWire.ConductorsNumberL + dbWire.ConductorsNumberPEN : segCable.CableRef.ThreadData.Count;
						wireCount += curcount * segCable.CabelNumber;
					}
				}

				// Example: segments totalling 8 and 5 conductors give a ThreadNumber of 8.
				threadNumber = Math.Max(threadNumber, wireCount);
			}

			// ReSharper disable once PatternAlwaysOfType
			if (trace is ScsTrace)
				((ScsTrace)trace).ThreadNumber = threadNumber;

			// Modify is called only when Clear reports true.
			if (!segment.Clear())
				return;
			((IAcadObject)segment).Modify();
		}

		private ICollection<ITraceObject> CollectFiderTraces(ICaeFider fider)
		{
			// Keyed by AcId, so a trace reached by several cables or segments is processed once.
			// Traces with a null id are skipped.
			Dictionary<GlobalId, ITraceObject> traces = new Dictionary<GlobalId, ITraceObject>();
			// A feeder without a group net yields an empty collection, so nothing is traced for
			// it.
			if (fider.FiderGroupNet == null)
				return traces.Values;

			foreach (ElCableSummary cableSummary in fider.FiderGroupNet.CableTable.CabelSummaryList)
			{
				foreach (ElThreadedCable cable in cableSummary.CableList)
				{
					foreach (ElGroupCable segcable in cable.Segments)
					{
						ITraceObject trace = segcable.TraceSegment.RealTrace as ITraceObject;
						if (trace == null)
							continue;
						GlobalId traceId = ((IAcadObject)trace).AcId;
						if (traceId.IsNull || traces.ContainsKey(traceId))
							continue;
						traces.Add(traceId, trace);
					}
				}
			}

			return traces.Values;
		}

		/// <summary>
		/// Поиск и сбор кабелей группы фидера
		/// </summary>
		/// <param name="net">Сеть групп фидера</param>
		/// <param name="fiders"></param>
		/// <param name="isCalcCanalFilling">Признак необходимости заполнения каналов</param>
		public void RetraceWires(IAcadNet net, IEnumerable<CaeFider> fiders, Boolean isCalcCanalFilling)
		{
			Guard.ThrowIf.Argument.IsNull(fiders, nameof(fiders));
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
			
			// Timing is only written to the diagnostics trace output at the end.
			Stopwatch watcher = Stopwatch.StartNew();

			// Segments are collected and reset before any feeder is traced, so the appends from
			// the feeders follow the resets.
			IEnumerable<IScsWireTraceSegment> traces = CollectTraces(net);

			foreach (CaeFider fider in fiders)
			{
				TraceWiresInternal(fider, isCalcCanalFilling);
			}

			// Runs after all feeders, over every trace segment of the net, whether or not a feeder
			// touched it.
			foreach (IScsWireTraceSegment trace in traces)
			{
				if (trace.Clear())
					((IAcadObject)trace).Modify();
			}

			watcher.Stop();
			System.Diagnostics.Trace.WriteLine("RetraceWires:" + watcher.Elapsed);
		}

		/// <summary>
		/// Поиск и сбор кабелей группы фидера
		/// </summary>
		/// <param name="fider"></param>
		/// <param name="isCalcCanalFilling">Признак необходимости заполнения каналов</param>
		public void TraceWires(CaeFider fider, Boolean isCalcCanalFilling)
		{
			IEnumerable<ITraceObject> traces = TraceWiresInternal(fider, isCalcCanalFilling);

			if (traces == null)
				return;

			foreach (ITraceObject trace in traces)
			{
				IScsWireTraceSegment segment = trace as IScsWireTraceSegment;
				if (segment != null && segment.Clear())
					((IAcadObject)segment).Modify();
			}
		}

		private IEnumerable<IScsWireTraceSegment> CollectTraces(IAcadNet curNet)
		{
			List<IScsWireTraceSegment> traces = new List<IScsWireTraceSegment>();
			foreach (INode node in curNet.Nodes)
			{
				// Nodes that are not both ITraceObject and IScsWireTraceSegment are ignored.
				IScsWireTraceSegment iSegment = node as ITraceObject as IScsWireTraceSegment;
				if (iSegment != null)
				{
					// Only the Electrical and Control application types trigger a reset. For any
					// other type, segments are still listed but not reset.
					if (ApplicationInformation.ApplicationType == ApplicationTypeEnum.Electrical)
						iSegment.Reset(ApplicationInformation.ApplicationType, CableTypeEnum.POWER);
					if (ApplicationInformation.ApplicationType == ApplicationTypeEnum.Control)
						iSegment.Reset(ApplicationInformation.ApplicationType, CableTypeEnum.CONTROL);
					traces.Add(iSegment);
				}
			}
			return traces;
		}
	}
}
