/*
 * Pairs a Document string with the ExtraEquipmentView given as Removed.
 */
namespace Prisarix.ASU.Bridge.Contract.Tools
{
    public sealed record RemoveExtraEquipmentResult(string Document, ExtraEquipmentView Removed);
}
