using System;
using System.Collections.Immutable;
using System.Linq;

using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

// Tolerance (drawing-data units) for a trace end being treated as near a sign.
public static class SignLinks {
	/// <summary>
	/// Inclusive limit: an end exactly 1.0 away from the main CP position still counts as near,
	/// e.g. a distance of 1.0 links but 1.0001 does not.
	/// </summary>
	const double Reach = 1.0;

	// Joints and reachable trace ends around a single sign: the sign's own
	// connection node(s) and the traces attached at each of them.
	public static ImmutableArray<TraceEnd> Of(IAcadNode sign) {
		Guard.ThrowIf.Argument.IsNull(sign);
		var it = sign.Net.WoHlGraphIterator;
		it.GetConnectionNodes(out var joints, sign.AcId);
		var builder = ImmutableArray.CreateBuilder<TraceEnd>();
		GlobalId[]? buffer = null, others = null;
		foreach (var joint in joints ?? Array.Empty<GlobalId>()) {
			if (joint.IsNull) continue;
			it.GetNodeObjects(out buffer, out others, joint);
			foreach (var trace in buffer ?? Array.Empty<GlobalId>())
				builder.Add(new TraceEnd(joint, trace, it.GetCpIndexByNode(joint, trace)));
		}
		return builder.ToImmutable();
	}

	// Link the sign, at its main CP, to every distinct joint among the ends.
	public static void Join(IAcadNode sign, ImmutableArray<TraceEnd> ends) {
		Guard.ThrowIf.Argument.IsNull(sign);
		Point3d position = default;
		int cp = default;
		if (ends.IsEmpty || !sign.GetMainCpInfo(out position, out cp)) return;
		// Several traces can share one joint, so each joint is linked only once.
		foreach (var joint in ends.Select(end => end.Joint).Distinct())
			sign.Net.ObjectLinker.LinkToNode(joint, sign.AcId, cp);
	}

	// Set each trace end (CP 0 or 1) to the sign's own anchor (the main CP
	// position), then let the linker check its events.
	public static void Follow(IAcadNode sign, ImmutableArray<TraceEnd> ends) {
		Guard.ThrowIf.Argument.IsNull(sign);
		Point3d position = default;
		int cp = default;
		if (ends.IsEmpty || !sign.GetMainCpInfo(out position, out cp)) return;
		var net = sign.Net;
		foreach (var end in ends) {
			// The main CP index is no longer needed here, since only the anchor position is
			// applied to the trace ends.
			cp = end.Cp;
			if (cp is not 0 and not 1) continue;
			if (net.OpenObject(end.Trace) is not AcadTrace trace || !trace.IsObjectAlive) continue;
			// CP 0 moves the first vertex and CP 1 the last, so interior vertices of a polyline
			// trace keep their place.
			trace.SetVertexPosition(end.Cp == 0 ? 0 : trace.GetVertexCount() - 1, position);
			// Events are checked after each moved end, not once at the end, so the linker sees
			// every trace change in turn.
			net.ObjectLinker.CheckEvents();
		}
	}

	// Every trace end (CP 0 or 1) with no node at that end (loose), with its
	// position.
	public static ImmutableArray<LooseEnd> Loose(IAcadNet net) {
		Guard.ThrowIf.Argument.IsNull(net);
		net.LoadCurrentDocument();
		var it = net.WoHlGraphIterator;
		var builder = ImmutableArray.CreateBuilder<LooseEnd>();
		// One node slot is reused for every lookup, so the IsNull test depends on GetNode
		// overwriting it each time.
		GlobalId node = default;
		foreach (var trace in net.GetNodes<AcadTrace>()) {
			var vertices = trace.GetVertices();
			// A trace needs two vertices for distinct start and end; with fewer, vertices[^1]
			// would be the same point or out of range.
			if (vertices.Length < 2) continue;
			foreach (var (cp, position) in new (int, Point3d)[] {
						 (0, vertices[0]), (1, vertices[^1])
					 }) {
				it.GetNode(out node, trace.AcId, cp);
				if (node.IsNull) builder.Add(new LooseEnd(trace.AcId, cp, position));
			}
		}
		return builder.ToImmutable();
	}

	// Link every loose end within reach of the sign's own anchor (main CP) to
	// the sign at that CP.
	public static void Meet(IAcadNode sign, ImmutableArray<LooseEnd> loose) {
		Guard.ThrowIf.Argument.IsNull(sign);
		Point3d position = default;
		int cp = default;
		if (loose.IsEmpty || !sign.GetMainCpInfo(out position, out cp)) return;
		foreach (var end in loose.Where(end => end.Position.DistanceTo(position) <= Reach))
			sign.Net.ObjectLinker.MakeLink(end.Trace, end.Cp, sign.AcId, cp);
	}
}
