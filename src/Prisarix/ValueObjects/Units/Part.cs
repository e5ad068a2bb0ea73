/*
 * Ratio reading, returned for example by CalculatedLoadFactor.GetValueInParts.
 */
namespace Prisarix.ValueObjects.Units
{
    public struct Part
    {
        internal Part(double value) => Value = value;

        public double Value { get; }
    }
}
