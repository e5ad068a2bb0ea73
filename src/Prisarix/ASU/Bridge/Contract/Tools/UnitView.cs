/*
 * Immutable record of four text fields describing one unit.
 */
namespace Prisarix.ASU.Bridge.Contract.Tools;

public sealed record UnitView(
    string Position,
    string Role,
    string Device,
    string Installation);
