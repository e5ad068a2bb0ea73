namespace Prisarix.ASU.Core.ProjectModel.Cabinets;

using Prisarix.ASU.Core.ProjectModel.Marking;

/// <summary>
/// The settings common to every controller layout of a project.
/// </summary>
/// <param name="AddressReserve">The address reserve of controller ports.</param>
/// <param name="Masks">The marking masks of the project.</param>
public readonly record struct LayoutSettings(double AddressReserve, MarkingMasks Masks);
