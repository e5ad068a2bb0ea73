/*
 * Carries a required Record string and an Element that defaults to null.
 */
namespace Prisarix.ASU.Bridge.Contract.Tools
{
    public sealed record RemoveExtraEquipmentArgs(string Record, string? Element = null);
}
