namespace Prisarix.Cad.Impl.Interop.ARRT;

/// <summary>
/// Element type of a native typed array, passed as an int to ArrNew, ArrGetSize and ArrDelete
/// of CwCenterCore.dll; the numbers must stay those of the native core's array kinds.
/// </summary>
public enum ArrType
{
    Int = 0,
    Bool = 1,
    Short = 2,
    Double = 3,
    String = 4,
    Long = 5,
    Handle = 6,
    ObjectId = 7,
    GlobalId = 8,
    ReferenceId = 9,
    Point3D = 10,
    Vector3D = 11
}
