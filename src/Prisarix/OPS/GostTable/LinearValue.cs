namespace Prisarix.OPS.GostTable
{
    /// <summary>
    /// Карта соответствия между шагом и высотой
    /// </summary>
    public sealed class LinearValue
    {

        /// <summary>
        /// Между извещателями
        /// </summary>
        public double BetweenSensors
        {
            // Copied from the matched table row; no unit conversion is applied.
            get;
            set;
        }

        /// <summary>
        /// От извещателей до стены
        /// </summary>
        public double BetweenSensorAndWall
        {
            get;
            set;
        }
    }
}
