/*
 * Converts traces stored with pipe data on the trace itself into traces that carry child
 * TbTraceThread objects. Convert runs only when the project's last branch version is below 8,
 * loads the bank, then opens every trace in bank collection 6006. Each trace without threads
 * receives one thread, or two for two-tube traces, built from the trace's own pipe, system and
 * insulation values; the trace is then updated and saved.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.PipingDB;
using Prisarix.Platform;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes;

[Component]
public sealed class TbTraceThreadConverter : ITbTraceThreadConverter
{
	private readonly ICaeApplication _caeApplication;
	private readonly IWoBankCollection _bankCollection;
	private readonly IAcadNetFactory _netFactory;

	public TbTraceThreadConverter(ICaeApplication caeApplication,
		IWoBankCollection bankCollection,
		IAcadNetFactory netFactory)
	{
		// All three dependencies are required; a null fails at construction, not during
		// conversion.
		Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
		Guard.ThrowIf.Argument.IsNull(bankCollection, nameof(bankCollection));
		Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
		_caeApplication = caeApplication;
		_bankCollection = bankCollection;
		_netFactory = netFactory;
	}

	[Obsolete]
	public void Convert()
	{
		// Projects already at branch version 8 or later are left untouched.
		if (_caeApplication.CurProject.LastBranchVersion >= 8)
			return;

		_bankCollection.LoadBank();

		IAcadNet acadNet = _netFactory.NewNet();
		ConvertTraces(acadNet);
	}

	[Obsolete]
	private void ConvertTraces(IAcadNet net)
	{
		_bankCollection.GetBankColl(out GlobalId[] traceGids, 6006);
		// The trace list is materialized before traces receive children and are saved.
		foreach (TbTrace trace in traceGids.Select(net.OpenObject).OfType<TbTrace>().ToList())
		{
			// Traces that already have threads are skipped, so repeated runs add no duplicates.
			if (trace.Threads.Count > 0)
				continue;

			AddThreadToTrace(trace, trace.DbId, trace.SystemId);

			if (trace.TraceTubeCount == TbTraceTubeCount.Two)
				AddThreadToTrace(trace, trace.SecondDbId, trace.SecondTubeSystemId);

			// Assigning these properties to themselves runs their setters again now that threads
			// exist.
			trace.FirstPointHeight = trace.LastPointHeight = trace.Height;
			trace.DistanceBetweenTubes = trace.DistanceBetweenTubes;
			trace.SchemaVisualization = trace.SchemaVisualization;
			// Thread ids are set before elements are fitted, the view refreshed and the trace
			// saved.
			trace.SetThreadIds();
			trace.FitElementsToThread();
			trace.UpdateThreadsView();
			trace.Save();
		}
	}

	[Obsolete]
	private void AddThreadToTrace(TbTrace trace, int dbId, int systemId)
	{
		// If the factory does not produce a TbTraceThread, the trace gets no thread for this pipe.
		if (trace.Net.ObjectFactory.CreateDo(typeof(TbTraceThread), trace.AcId.paperId) is not TbTraceThread thread)
			return;
		
		// Both threads take the trace's single insulation record and thickness.
		SetThreadParams(thread, dbId, systemId, trace.InsulationId, trace.InsulationThickness);
		trace.AddChild(thread);
	}

	private void SetThreadParams(ITbTraceThread thread, int dbId, int systemId, int insulationId, double insulationThickness)
	{
		thread.DbId = dbId;
		thread.SystemId = systemId;
		thread.InsulationId = insulationId;
		thread.InsulationThickness = insulationThickness;
	}
}
