namespace Prisarix.Piping.Common.Ifaces
{
    /// <summary>
    /// Объекты содержащие коэффициент местного сопротивления 
    /// </summary>
    public interface ILocalResistanceObject
    {
        /// <summary>
        /// Dimensionless local resistance factor used in hydraulic loss.
        /// </summary>
        double LocalResistanceCoefficient { get; }
    }
}
