namespace Prisarix.Et;

/// <summary>
/// A main menu entry an application add-in puts on the model window: its name and the command
/// items of its drop-down.
/// </summary>
public interface IEtMainMenuItem : IEtMenu
{
}
