/*
 * A native-marshalled event payload holding an object's id and a native-sized objDb value.
 */
using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Dto;

[NativeAPI]
public struct WoEventMoved
{
    private readonly ObjectId _woId;
    private readonly nint _objDb;

    public WoEventMoved(ObjectId woId, nint objDb)
    {
        _woId = woId;
        _objDb = objDb;
    }
}
