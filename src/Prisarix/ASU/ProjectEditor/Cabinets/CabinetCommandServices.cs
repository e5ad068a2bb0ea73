using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Roles;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
///     Dependencies required to build commands that edit cabinet rooms.
/// </summary>
/// <param name="Commands">The role command services.</param>
/// <param name="Dialogs">Dialogs used to refuse names and pick replacement devices.</param>
/// <param name="Cables">The explicit project cable command services.</param>
internal sealed record CabinetCommandServices(CommandServices Commands, ICabinetDialogs Dialogs, CableCommands Cables);
