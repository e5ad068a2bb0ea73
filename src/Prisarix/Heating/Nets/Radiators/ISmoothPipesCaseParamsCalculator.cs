/*
 * Contract for smooth pipes case geometry: volume, area, and full primary and second pipe lengths
 * in metres. Each length comes either from a SmoothPipesCase or from explicit count, length and
 * distance arguments.
 */
namespace Prisarix.Heating.Nets.Radiators {
    public interface ISmoothPipesCaseParamsCalculator {
        double Volume(SmoothPipesCase smoothPipesCase);
        double Area(SmoothPipesCase smoothPipesCase);
        double PrimaryPipeFullLengthInM(SmoothPipesCase smoothPipesCase);

        double PrimaryPipeFullLengthInM(int pipesCount, double primaryPipeLength);

        double SecondPipeFullLengthInM(SmoothPipesCase smoothPipesCase);
        double SecondPipeFullLengthInM(int pipesCount,double dischargePipeLength, double primaryPipeLength, double distance);
    }
}
