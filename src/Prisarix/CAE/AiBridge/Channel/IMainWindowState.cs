namespace Prisarix.CAE.AiBridge.Channel;

/// Не меняет состояние окна, только показывает его.
public interface IMainWindowState
{
    bool IsEnabled { get; }
}
