namespace Prisarix.SCS;

/// <summary>
/// Связь управления объекта: порт управления и то, как объект к нему относится. Собственный порт
/// объекта — порт мастера; порт, найденный через панель управления объекта, — нет.
/// </summary>
public sealed class ElControlConnection
{
    /// <param name="port">Порт управления</param>
    /// <param name="isMasterPort">Порт принадлежит самому объекту (объект — мастер связи)</param>
    public ElControlConnection(ElControlPort port, bool isMasterPort)
    {
        Guard.ThrowIf.Argument.IsNull(port, nameof(port));
        Port = port;
        IsMasterPort = isMasterPort;
    }

    /// <summary>
    /// Порт управления
    /// </summary>
    public ElControlPort Port { get; }

    /// <summary>
    /// Порт принадлежит самому объекту; иначе он найден через панель управления объекта, и
    /// удалённым устройством связи является владелец порта.
    /// </summary>
    public bool IsMasterPort { get; }
}
