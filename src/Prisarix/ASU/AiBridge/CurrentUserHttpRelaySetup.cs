using Prisarix.ASU.AiBridge.Localization;
using Prisarix.ASU.AiBridge.Relay;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System;
using System.IO;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge;

/// <summary>
/// Запуск ретранслятора для текущего пользователя. Здесь путь к его программе, папка, журнал
/// ошибок, маркер и время ожидания готовности.
/// </summary>
[Component(typeof(IHttpRelaySetup))]
public sealed class CurrentUserHttpRelaySetup : IHttpRelaySetup
{
    /// <summary>Собирает пути и имена по текущему пользователю.</summary>
    public CurrentUserHttpRelaySetup()
    {
        // The relay program is expected in an Mcp subfolder beside this assembly.
        Installed = Path.Combine(Path.GetDirectoryName(typeof(CurrentUserHttpRelaySetup).Assembly.Location) ?? string.Empty, "Mcp", "AsuMcp.exe");
        Folder = AsuBridge.Product.RelayFolder();
        ErrorLog = Path.Combine(Folder, AsuBridge.Product.RelayErrorLogName);
        MarkerName = AsuBridge.Product.RelayMarkerNameFor(BridgeContract.CurrentUser());
    }

    /// <inheritdoc/>
    public string Installed { get; }

    /// <inheritdoc/>
    public string Folder { get; }

    /// <inheritdoc/>
    public string ErrorLog { get; }

    /// <inheritdoc/>
    public string MarkerName { get; }

    /// <inheritdoc/>
    public TimeSpan ReadyTimeout { get; } = TimeSpan.FromSeconds(20);

    /// <summary>Сообщение на случай, когда ретранслятор не установлен.</summary>
    public string NotInstalledMessage =>
        AsuAiBridgeLocalizationDictionary.МостДляИИВключён.GetLocalizedString();
}
