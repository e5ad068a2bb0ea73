/*
 * A native-marshalled event payload holding an erased object's id and the eraseFlag passed in.
 */
using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Dto;

[NativeAPI]
public struct WoEventErased
{
    private readonly ObjectId _woId;
    private readonly bool _eraseFlag;

    public WoEventErased(ObjectId woId, bool eraseFlag)
    {
        _woId = woId;
        _eraseFlag = eraseFlag;
    }
}
