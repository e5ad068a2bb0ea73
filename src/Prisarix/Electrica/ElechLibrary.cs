namespace Prisarix.Electrica;

/// <summary>
/// Type codes of the electrical library's objects by their library names. The board shells listed
/// here are the old kinds that the type 3099 board replaces.
/// </summary>
public static class ElechLibrary
{
    /// <summary>
    /// Standard board (3027).
    /// </summary>
    public const int ElBoardMScb = (int)ElDevices.StandartBoard;

    /// <summary>
    /// General-purpose rail (3031).
    /// </summary>
    public const int ElBoardMSChb = (int)ElDevices.RailBoard;

    /// <summary>
    /// Panel board (3029).
    /// </summary>
    public const int ElBoardMSScb = (int)ElDevices.PanelBoard;

    /// <summary>
    /// Modular board (3091).
    /// </summary>
    public const int ElBoardMSShb = (int)ElDevices.ModuleBoard;

    /// <summary>
    /// Input to a busbar (3034).
    /// </summary>
    public const int ElBoardMShb = (int)ElDevices.InputBusBoard;

    /// <summary>
    /// Block board (3032).
    /// </summary>
    public const int ElBoardMShb2 = (int)ElDevices.BlockBoard;
}
