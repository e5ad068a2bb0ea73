using System;

namespace Prisarix.Acad;

/// <summary>
/// Контекстное меню КАД системы.
/// </summary>
public interface ICadContextMenu : System.IDisposable
{
    /// <summary>
    /// Adds an item whose index identifies it when chosen.
    /// </summary>
    void AppendMenuItem(int index, string label);

    /// <summary>
    /// Adds a submenu and returns it for further items.
    /// </summary>
    ICadContextMenu AppendPopupMenuItem(string label);

    /// <summary>
    /// Returns the native menu handle as a 32-bit value.
    /// </summary>
    UInt32 GetHmenu();
}
