using System.Collections.Immutable;
using Prisarix.Graphic.EntityGraphics;

namespace Prisarix.ASU.Arrangement;

/// <summary>
/// A cabinet at rest <em>as data</em>: every shell the cabinet itself makes (its boxes, its
/// doors, the panel it is mounted on) and every device standing inside it, each in its own
/// coordinates within the cabinet.  Nothing here is placed in a project or drawn in any view.
/// Data, so it compares by value — an editor notices a cabinet whose shells are unchanged, and
/// leaves them be.
/// </summary>
/// <param name="Entities">The cabinet's own shells.</param>
/// <param name="Devices">Every device standing in the cabinet.</param>
public sealed record ShutScene(
	ImmutableArray<IShellEntity> Entities,
	ImmutableArray<SceneDevice> Devices);
