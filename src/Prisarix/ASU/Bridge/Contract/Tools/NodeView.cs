namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// One node of the diagram, for a view's node list.
/// </summary>
/// <param name="Name">The node's name.</param>
/// <param name="Complex">The complex it is defined in, null when it is defined at the top level.</param>
/// <param name="Device">The device it is a slot of, null when it is not a slot.</param>
/// <param name="Cabinet">The cabinet it is a rail of, null when it is not a rail.</param>
public sealed record NodeView(string Name, string? Complex, string? Device, string? Cabinet);
