using System;

namespace Prisarix.ASU.AiBridge.Relay;

/// <summary>Место и правила запуска связующего процесса.</summary>
public interface IHttpRelaySetup
{
    /// <summary>Путь к исполняемому файлу связующего процесса.</summary>
    string Installed { get; }

    /// <summary>Папка связующего процесса.</summary>
    string Folder { get; }

    /// <summary>Файл, куда записывается ошибка связующего процесса.</summary>
    string ErrorLog { get; }

    /// <summary>Имя метки связующего процесса.</summary>
    string MarkerName { get; }

    /// <summary>Сколько ждать готовности связующего процесса.</summary>
    TimeSpan ReadyTimeout { get; }

    /// <summary>Сообщение, когда связующий процесс не установлен.</summary>
    string NotInstalledMessage { get; }
}
