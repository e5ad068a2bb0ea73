namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Kind of access control device.
/// </summary>
public enum OpsScaTypeEnum
{
    ButtonOut,
    EntryPoint,
    Exit,
    ExitButton,
    Other,
    Reader,
    ReaderOut
}
