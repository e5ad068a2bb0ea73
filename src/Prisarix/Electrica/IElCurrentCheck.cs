/*
 * Exposes a settable compensator flag that visibility filters read.
 */
namespace Prisarix.Electrica
{
    public interface IElCurrentCheck
    {
        bool IsCompensator { get; set; }
    }
}
