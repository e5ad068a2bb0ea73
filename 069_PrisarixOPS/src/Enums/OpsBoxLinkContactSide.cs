using Prisarix.Reflection;

namespace Prisarix.OPS.Enums
{
    [Enum(OpsBoxLinkContactSide.A,  "A"
        , OpsBoxLinkContactSide.B, "B")]
    public enum OpsBoxLinkContactSide
    {
        A = 0,
        B = 1,
    }
}
