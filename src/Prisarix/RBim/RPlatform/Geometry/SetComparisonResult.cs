/*
 * Set comparison results as bit values; BothEmpty combines the LeftEmpty and RightEmpty bits,
 * giving 3.
 */
namespace Prisarix.RBim.RPlatform.Geometry
{
    public enum SetComparisonResult
    {
        LeftEmpty = 1,
        RightEmpty = 2,
        BothEmpty = LeftEmpty | RightEmpty,
        Disjoint = 4,
        Overlap = 8,
        Subset = 16,
        Superset = 32,
        Equal = 64
    }
}
