namespace Prisarix.ASU.AiBridge.Relay;

/// <summary>Запуск связующего процесса.</summary>
public interface IHttpRelayLauncher
{
    /// <summary>Запускает связующий процесс.</summary>
    HttpRelayStart Start();
}
