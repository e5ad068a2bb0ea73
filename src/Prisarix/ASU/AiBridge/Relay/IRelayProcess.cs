namespace Prisarix.ASU.AiBridge.Relay;

/// <summary>Запуск и остановка связующего процесса.</summary>
public interface IRelayProcess
{
    /// <summary>Запускает связующий процесс и возвращает идентификатор процесса
    /// или <see langword="null"/>, если запустить не получилось.</summary>
    /// <param name="path">Путь к исполняемому файлу связующего процесса.</param>
    int? Start(string path);

    /// <summary>Проверяет, жив ли связующий процесс с заданным идентификатором.</summary>
    /// <param name="processId">Идентификатор связующего процесса.</param>
    bool IsAlive(int processId);

    /// <summary>Останавливает связующий процесс.</summary>
    /// <param name="processId">Идентификатор связующего процесса.</param>
    /// <param name="path">Путь к исполняемому файлу связующего процесса.</param>
    void Stop(int processId, string path);
}
