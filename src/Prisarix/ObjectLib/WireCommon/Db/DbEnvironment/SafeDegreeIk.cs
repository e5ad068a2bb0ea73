using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;

/// <summary>
///     Степень защиты оболочки от механических ударов (код IK, IK00 - IK10). The titles are the
///     codes themselves; the list converter of IK fields offers them beside the values stored in the
///     database.
/// </summary>
public enum SafeDegreeIk
{
    [EnumValue("IK00")]
    IK00,
    [EnumValue("IK01")]
    IK01,
    [EnumValue("IK02")]
    IK02,
    [EnumValue("IK03")]
    IK03,
    [EnumValue("IK04")]
    IK04,
    [EnumValue("IK05")]
    IK05,
    [EnumValue("IK06")]
    IK06,
    [EnumValue("IK07")]
    IK07,
    [EnumValue("IK08")]
    IK08,
    [EnumValue("IK09")]
    IK09,
    [EnumValue("IK10")]
    IK10
}
