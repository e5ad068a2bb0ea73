/*
 * Room data marshalled from native code, holding contour segments, description, number, text
 * position, height and id strings. It converts into a managed SpdsRoom.
 */
using System.Linq;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Dto;

[NativeAPI]
public struct SpdsRoomData
{
    [MarshalAsPrisarixArray(NativeArrayType.ARRAY2_STRUCT, "CwCenterCore.dll", "CreateContourSegmentArray", "DeleteContourSegmentArray")]
    public ContourSegment[] Segments;

    [MarshalAsPrisarixString]
    public string Description;

    [MarshalAsPrisarixString]
    public string Number;

    public Point3d TextPosition;
    public double Height;

    [MarshalAsPrisarixString]
    public string SpdsRoomId;

    /// <summary>
    /// Copies the scalar fields and converts each segment into the Segments list. A null Segments
    /// array or null SpdsRoomId throws here.
    /// </summary>
    public SpdsRoom ToSpdsRoom() =>
        new()
        {
            Description = Description,
            Height = Height,
            Number = Number,
            TextPosition = TextPosition,
            Segments = Segments.Select(s => s.ToContourSegmentElement()).ToList(),
            Id = new string(SpdsRoomId.ToCharArray())
        };
}
