/*
 * A native-marshalled event payload holding only the id of a copied object.
 */
using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Dto;

[NativeAPI]
public struct WoEventCopied
{
    private readonly ObjectId _woId;

    public WoEventCopied(ObjectId woId)
    {
        _woId = woId;
    }
}
