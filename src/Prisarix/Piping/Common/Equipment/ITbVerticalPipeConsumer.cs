/*
 * Exposes a read-only flag for whether the consumer provides a database id.
 */
namespace Prisarix.Piping.Common.Equipment
{
    public interface ITbVerticalPipeConsumer
    {
        bool IsDbIdProvider { get; }
    }
}
