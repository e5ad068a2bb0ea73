/*
 * Counts the project cables on the current plans. Count gathers the project papers, then opens one
 * project reading. Inside it, it routes and lays the cable lines on the given net, refills the
 * canals, checks the net for faults and packs the results. The result holds the saved routes with
 * their faults, the objects of each fault by fault id, and the distinct traces each span path
 * crosses. The reader also receives, as its second argument, an empty result built by Nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ASU.AddIn.ProjectReading;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Cables;

/// <summary>
/// Reads the project under one open project reading and counts it
/// on the current plans.
/// </summary>
[Component]
public sealed class ProjectCableCount : IProjectCableCount
{
	private readonly IAsuProjectReader _reader;
	private readonly IEngProjectService _project;
	private readonly IScsCanalFillerService _filler;
	private readonly IEmptyTraceCanalCreatorService _emptyCanals;

	public ProjectCableCount(
		IAsuProjectReader reader,
		IEngProjectService project,
		IScsCanalFillerService filler,
		IEmptyTraceCanalCreatorService emptyCanals)
	{
		Guard.ThrowIf.Argument.IsNull(reader, nameof(reader));
		Guard.ThrowIf.Argument.IsNull(project, nameof(project));
		Guard.ThrowIf.Argument.IsNull(filler, nameof(filler));
		Guard.ThrowIf.Argument.IsNull(emptyCanals, nameof(emptyCanals));

		_reader = reader;
		_project = project;
		_filler = filler;
		_emptyCanals = emptyCanals;
	}

	public CountedCables Count(IAcadNet net)
	{
		Guard.ThrowIf.Argument.IsNull(net, nameof(net));

		// Papers come from the project service outside the reading; they join the model's spatial
		// data in the CableSheets that routing and the checks share.
		var papers = ProjectPapers.Papers(_project);
		return _reader.Read(
			model => Count(net, model, new CableSheets(model.Spatial, papers)),
			Nothing());
	}

	private CountedCables Count(IAcadNet net, Core.ProjectModel.AsuProjectModel model, CableSheets sheets)
	{
		// The cable reserve setting applies to the canal fill.
		ScsCord.SafeCoefStatic = CableReserve.Percent(model.Settings.CableReserve);

		var lines = model.Cables.Lines();

		// Routing must run first because Lay takes its routes; the canal fill and the checks run
		// only after laying.
		var routes = CableRouting.Route(net, lines, sheets);
		CableLaying.Lay(net, lines, routes);

		// One fill re-count after the whole batch rather than one per cable.
		_filler.FillCanals(net);

		// The checks run after the canal fill, so they see the filled net.
		var faults = CableNetChecks.Of(net, sheets, _project, _emptyCanals);
		// The saved routes are stamped with local time and carry only the fault records; their
		// objects go into the separate map built next.
		var saved = new CableRoutes(
			DateTime.Now,
			routes.Routes,
			routes.Lengths,
			faults.Select(finding => finding.Fault).ToImmutableArray());

		// TryAdd keeps the first finding for a fault id, so a later finding with the same id loses
		// its objects.
		var faultObjects = ConstantDictionary.CreateBuilder<int, ImmutableArray<GlobalId>>();
		foreach (var finding in faults)
		{
			faultObjects.TryAdd(finding.Fault.Id, finding.Objects);
		}

		var counted = ConstantDictionary.CreateBuilder<CableSpanKey, ImmutableArray<GlobalId>>();
		// Each span key maps to the ids of the traces its path crosses, in walked order.
		foreach (var (key, path) in routes.Paths)
		{
			// Distinct keeps a path crossing one trace twice counted once.
			counted.TryAdd(key, TracesOf(path).Distinct().ToImmutableArray());
		}

		return new CountedCables(saved, faultObjects.MoveToConstant(), counted.MoveToConstant());
	}

	/// <summary>
	/// Yields the id of each segment's trace in walked order and skips segments whose trace is not
	/// a CAD object. Segments over traces A, B, A give A, B, A, which the caller reduces to A, B.
	/// </summary>
	private static IEnumerable<GlobalId> TracesOf(Prisarix.ObjectLib.WireCommon.PathEstimation.BusSegmentItem path)
	{
		foreach (var segment in path.Segments)
		{
			if (segment.RealTrace is IAcadObject trace)
			{
				yield return trace.AcId;
			}
		}
	}

	/// <summary>
	/// An all-empty result stamped with the current local time.
	/// </summary>
	private static CountedCables Nothing() => new(
		new CableRoutes(
			DateTime.Now,
			ConstantDictionary.Create<CableSpanKey, SpanRoute>(),
			ConstantDictionary.Create<CableSpanKey, SpanLength>(),
			ImmutableArray<NetFault>.Empty),
		ConstantDictionary.Create<int, ImmutableArray<GlobalId>>(),
		ConstantDictionary.Create<CableSpanKey, ImmutableArray<GlobalId>>());
}
