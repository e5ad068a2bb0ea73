namespace Prisarix.ASU.AddIn.Plans;

/// <summary>
/// Слои чертежей АСУ.
/// </summary>
public interface IAsuLayers
{
    /// <summary>
    /// Ставит слои чертежей.
    /// </summary>
    void Install();
}
