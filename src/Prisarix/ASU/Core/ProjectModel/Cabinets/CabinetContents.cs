/*
 * Bundles one cabinet row and its system element with the controllers, mounted devices and held
 * actions placed in it. A CabinetControllers value splits controllers into node controllers and
 * standing ones. The constructor copies that struct's derived views once, so the signal-taking
 * subset and the signal list are fixed on the contents object, while the struct recomputes them on
 * each read.
 */
namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db.Project;
using System.Collections.Immutable;
using System.Linq;

public sealed class CabinetContents
{
	internal CabinetContents(CabinetRows rows, CabinetControllers controllers,
		ImmutableArray<MountedDevice> mounted, ImmutableArray<HeldAction> actions)
	{
		// Both rows must be present, because Key and the public properties read Cabinet and
		// Element without further null checks.
		Guard.ThrowIf.Argument.IsNull(rows.Cabinet, nameof(rows));
		Guard.ThrowIf.Argument.IsNull(rows.Element, nameof(rows));
		Cabinet = rows.Cabinet;
		Element = rows.Element;
		NodeControllers = controllers.OfNodes;
		Standing = controllers.Standing;
		ProjectControllers = controllers.TakingSignals;
		Signals = controllers.Signals;
		Mounted = mounted;
		Actions = actions;
	}
	public DbAsuCabinet Cabinet { get; }
	public DbAsuSystemElement Element { get; }
	public ImmutableArray<NodeController> NodeControllers { get; }
	public ImmutableArray<ProjectController> ProjectControllers { get; }
	public ImmutableArray<ProjectController> Standing { get; }
	public ImmutableArray<DeviceConnection> Signals { get; }
	public ImmutableArray<MountedDevice> Mounted { get; }
	internal ImmutableArray<HeldAction> Actions { get; }
	public ProjectRowKey Key => Cabinet.Key();
	public ProjectController? Holding(DbAsuCabinetDevice device)
	{
		Guard.ThrowIf.Argument.IsNull(device, nameof(device));
		// Searches only the standing controllers, including those that take no signals, and
		// returns the first whose layout holds the device, or null when none does.
		return Standing.FirstOrDefault(controller => controller.Layout.Holds(device));
	}
}
readonly record struct CabinetControllers(ImmutableArray<NodeController> OfNodes, ImmutableArray<ProjectController> Standing)
{
	public ImmutableArray<NodeController> OfNodes { get; init; } = OfNodes;
	public ImmutableArray<ProjectController> Standing { get; init; } = Standing;
	public ImmutableArray<ProjectController> TakingSignals
		=> Standing.Where(device => device.Layout.TakesSignals).ToImmutableArray();
	/// <summary>
	/// Node controllers' signals come first, then the signals of standing controllers that take
	/// signals; standing controllers that take none add nothing.
	/// </summary>
	public ImmutableArray<DeviceConnection> Signals => OfNodes.SelectMany(controller => controller.Signals)
		.Concat(TakingSignals.SelectMany(controller => controller.Signals)).ToImmutableArray();
}
