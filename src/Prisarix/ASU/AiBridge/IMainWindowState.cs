/*
 * Reports whether the main application window is currently enabled.
 */
namespace Prisarix.ASU.AiBridge
{
    public interface IMainWindowState
    {
        bool IsEnabled { get; }
    }
}
