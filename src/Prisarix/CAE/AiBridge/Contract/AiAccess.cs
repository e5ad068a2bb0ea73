using Prisarix.Common.Guard;

namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
/// What the agent may do without asking: preset modes for the kinds of change, and whether
/// changes may search outside the document. Kept beside the documents by
/// <see cref="AiAccessFile"/> so every host reads the same description.
/// </summary>
public sealed record AiAccess(
    AccessMode Add,
    AccessMode Edit,
    AccessMode Delete,
    bool External) {
    /// <summary>
    /// Applied to keys missing from an existing file and to a file that does not exist; deletion
    /// still asks.
    /// </summary>
    public static AiAccess Default { get; } = new(
        Add: AccessMode.Allow,
        Edit: AccessMode.Allow,
        Delete: AccessMode.Ask,
        External: false);

    /// <summary>
    /// The description a first start gets — nothing granted until the user says so.
    /// </summary>
    public static AiAccess Cautious { get; } = new(
        Add: AccessMode.Ask,
        Edit: AccessMode.Ask,
        Delete: AccessMode.Ask,
        External: false);
}
