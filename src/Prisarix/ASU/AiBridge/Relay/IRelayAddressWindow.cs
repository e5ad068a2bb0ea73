namespace Prisarix.ASU.AiBridge.Relay;

/// <summary>Окно с адресами моста для ИИ-клиентов.</summary>
public interface IRelayAddressWindow
{
    /// <summary>Показывает адреса из состояния связующего процесса.</summary>
    /// <param name="state">Состояние связующего процесса.</param>
    void Show(CAE.AiBridge.Contract.HttpRelayState state);
}
