namespace Prisarix.RBim.RPlatform.Analysis
{
    /// <summary>
    /// Common contract of the settings that say how analysis results are drawn (markers and text, coloured surfaces).
    /// </summary>
    public interface IAnalysisDisplaySettings
    {
    }
}
