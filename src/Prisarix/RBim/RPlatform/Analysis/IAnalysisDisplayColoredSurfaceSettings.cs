namespace Prisarix.RBim.RPlatform.Analysis
{
    /// <summary>
    /// Settings for drawing analysis results as coloured surfaces.
    /// </summary>
    public interface IAnalysisDisplayColoredSurfaceSettings : IAnalysisDisplaySettings
    {
    }
}
