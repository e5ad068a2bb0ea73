/*
 * Area conversion constant: 2 square meters times it gives 21.5278 square feet.
 */
namespace Prisarix.RBim.RPlatform.Types.Electricity
{
    public static class ConversionConstants
    {
        public const double SquareFeetInSquareMeters = 10.7639;
    }
}
