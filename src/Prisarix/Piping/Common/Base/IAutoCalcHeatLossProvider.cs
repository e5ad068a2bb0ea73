/*
 * Exposes a read-write flag for whether heat loss is calculated automatically.
 */
namespace Prisarix.Piping.Common.Base
{
    public interface IAutoCalcHeatLossProvider
    {
        bool AutoCalcHeatLoss { get; set; }
    }
}
