/*
 * Immutable value record for one extra equipment entry and its quantity.
 */
namespace Prisarix.ASU.Bridge.Contract.Tools;

public sealed record ExtraEquipmentView(
    string Ref,
    string Kind,
    string Name,
    string Naming,
    int Quantity);
