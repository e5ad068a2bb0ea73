using Prisarix.ASU.AiBridge.Relay;
using System.Threading.Tasks;

namespace Prisarix.ASU.AiBridge;

/// <summary>Доступ к мосту в evviVel, открытый внешним программам.</summary>
public interface IExternalAccess
{
    /// <summary>Открыт ли доступ.</summary>
    bool IsOn { get; }

    /// <summary>Запущенный связующий процесс; <see langword="null"/>, пока доступ закрыт.</summary>
    RelayRunning? Relay { get; }

    /// <summary>Открывает доступ.</summary>
    HttpRelayStart TurnOn();

    /// <summary>Открывает доступ, не тормозя главный поток.</summary>
    Task<HttpRelayStart> TurnOnAsync();

    /// <summary>Закрывает доступ.</summary>
    void TurnOff();

    /// <summary>Открывает доступ, если он был открыт при прошлом закрытии.</summary>
    void RestoreAtStart();

    /// <summary>Доступ открыли или закрыли.</summary>
    event System.EventHandler? Changed;
}
