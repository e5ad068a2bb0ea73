using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Roles;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// What the cabinet editor needs from the rows around it.
/// </summary>
/// <param name="Rows">The rows of the app.</param>
/// <param name="Dialogs">The dialogs of the cabinet editor.</param>
/// <param name="CableDialogs">The dialogs of the cable editor.</param>
public sealed record CabinetRowServices(RowServices Rows, ICabinetDialogs Dialogs, ICableDialogs CableDialogs);
