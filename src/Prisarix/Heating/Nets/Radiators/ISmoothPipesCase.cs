/*
 * Exposes only the primary pipe length of a smooth pipes case.
 */
namespace Prisarix.Heating.Nets.Radiators {
    public interface ISmoothPipesCase {
        double PrimaryPipeLength { get; }
    }
}
