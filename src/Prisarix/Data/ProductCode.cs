/*
 * Product codes with explicit values; NONE is zero.
 */
namespace Prisarix.Data
{
    public enum ProductCode
    {
        NONE = 0,
        DKS = 100,
    }
}
