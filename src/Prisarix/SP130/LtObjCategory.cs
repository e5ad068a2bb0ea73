using Prisarix.Reflection;
using static Prisarix.ObjectLib.SP130.Localization.Sp130LocalizationDictionary;

namespace Prisarix.SP130;

/// <summary>
/// A two-member subset of the lighting and socket categories, with the same labels as
/// ElObjCategory.
/// </summary>
[Enum(
    LtObjCategory.ElLighting, РабочееОсвещение,
    LtObjCategory.ElSocket, РозеточнаяСеть
)]
public enum LtObjCategory
{
    /// <summary>
    /// Values 0 and 1 match EL_LIGHTING and EL_SOCKET in ElObjCategory, although the two enums are
    /// separate types.
    /// </summary>
    ElLighting,
    ElSocket,

    // Members the callers name beyond the ones above.
    EmergencyOrProtected,
    NormalWork
}
