/*
 * Defines a vertical structure segment subtype tagged as UgoType 154, which starts with an empty
 * title and shows its own image.
 */
using System;
using Prisarix.Acad.VerticalStructures;

namespace Prisarix.Acad.NetBuilder;

[UgoType(154, Version = 3)]
public class VerticalStructCuttingSegment : VerticalStructSegment, IVerticalStructCuttingSegment
{
    /// <summary>
    /// Matches the Version given in the UgoType attribute.
    /// </summary>
    public const int Version = 3;

    public VerticalStructCuttingSegment(IAcadNet net) : base(net)
    {
        TitleName = string.Empty;
    }

    public override Enum Image => Images.VS_CutSegment;
}
