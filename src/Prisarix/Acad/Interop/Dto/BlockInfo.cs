/*
 * A native-marshalled block with its attribute array and insertion position, turned into a managed
 * BlockInfoData.
 */
using System.Linq;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Dto;

[NativeAPI]
public struct BlockInfo
{
    /// <summary>
    /// Marshalled as a native struct array through the create and delete functions named in the
    /// attribute.
    /// </summary>
    [MarshalAsPrisarixArray(NativeArrayType.ARRAY2_STRUCT, "CwCenterCore.dll", "CreateBlockAttrArray", "DeleteBlockAttrArray")]
    public BlockAttr[] BlockAttrs;
    public Point3d Position;

    /// <summary>
    /// Attrs maps each Tag to its Text. BlockAttrs must be non-null and its tags distinct, or
    /// ToDictionary throws.
    /// </summary>
    public BlockInfoData ToBlockInfoData() =>
        new()
        {
            Attrs = BlockAttrs.ToDictionary(attr => attr.Tag, attr => attr.Text),
            Position = Position
        };
}
