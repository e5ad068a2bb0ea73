/*
 * Names four images as enum members with default values 0 to 3.
 */
namespace Prisarix.ObjectLib.Core;

public enum Images
{
    db,
    AutoAttachRoom,
    AttachToCustomFloor,
    AttachManualToCustomFloor
}
