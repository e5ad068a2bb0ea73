/*
 * Declares a single parameterless conversion step for vertical cleanouts.
 */
namespace Prisarix.Piping.Common.Fixture.VecticalCleanoutConverter
{
    public interface IVerticalCleanoutConverter
    {
        void Convert();
    }
}
