namespace Prisarix.Piping.Common;

/// <summary>
/// Remembers the water system and the mounting height the user last gave a piping object (a pipe, a
/// riser, a fixture or a fitting), so that the objects added next can take them. Forgotten when the
/// project closes.
/// </summary>
public static class CommonDeviceCreator
{
    /// <summary>
    /// The id of the water system last given to a piping object, or null since the project opened.
    /// </summary>
    public static int? LastSystemId { get; private set; }

    /// <summary>
    /// The mounting height (mm) last given to a riser, or null since the project opened.
    /// </summary>
    public static double? LastHeight { get; private set; }

    /// <summary>
    /// Called when the user moves a piping object to another water system.
    /// </summary>
    public static void OnChangeSystemId(int systemId)
    {
        LastSystemId = systemId;
    }

    /// <summary>
    /// Called when the user changes the mounting height of a riser (<paramref name="device"/>).
    /// </summary>
    public static void OnChangeHeight(object device, double height)
    {
        if (device == null)
            return;

        LastHeight = height;
    }

    /// <summary>
    /// Forgets the remembered system and height; called when the project closes.
    /// </summary>
    public static void Clear()
    {
        LastSystemId = null;
        LastHeight = null;
    }
}
