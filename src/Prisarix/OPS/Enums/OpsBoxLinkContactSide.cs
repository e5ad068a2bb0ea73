using Prisarix.Reflection;

namespace Prisarix.OPS.Enums
{
    [Enum(OpsBoxLinkContactSide.A,  "A"
        , OpsBoxLinkContactSide.B, "B")]
    public enum OpsBoxLinkContactSide
    {
        A = 0,
        B = 1,

        // Other names the box code uses for the same two sides.
        Vertical = A,
        Horisontal = B,
        Left = A,
    }
}
