using Prisarix.CAE.AiBridge.Relay;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.AiBridge.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System;
using System.Collections.Immutable;
using System.IO;

namespace Prisarix.CAE.AiBridge
{
    /// <summary>
    /// Locates the relay shipped in the Mcp folder beside the assembly and its arguments. It also names the folder for the relay's copies and state, the relay's error log and its marker. All of these are for the current product and user.
    /// </summary>
    [Component]
    public sealed class CurrentUserHttpRelaySetup : IHttpRelaySetup
    {
        private readonly string _title;

        public CurrentUserHttpRelaySetup(IBridgeProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            BridgeProduct bridgeProduct = product.Product;

            // The relay is looked for in the Mcp subfolder of this assembly's folder, not in the
            // user's relay folder.
            Installed = Path.Combine(Path.GetDirectoryName(typeof(CurrentUserHttpRelaySetup).Assembly.Location) ?? string.Empty, "Mcp", product.Relay.Program);
            Arguments = product.Relay.Arguments;
            // The stdio command names the installed file rather than a copy, so it remains valid
            // after the copies are replaced.
            StdioCommand = RelayCommandLine.Of(Installed, Arguments);
            Folder = bridgeProduct.RelayFolder();
            ErrorLog = Path.Combine(Folder, bridgeProduct.RelayErrorLogName);
            MarkerName = bridgeProduct.RelayMarkerNameFor(BridgeContract.CurrentUser());
            _title = bridgeProduct.Title;
        }

        public string Installed { get; }

        public ImmutableArray<string> Arguments { get; }

        public string StdioCommand { get; }

        public string Folder { get; }

        public string ErrorLog { get; }

        public string MarkerName { get; }

        /// <summary>
        /// This is the longest time the launcher waits for a started relay to set its marker.
        /// </summary>
        public TimeSpan ReadyTimeout { get; } = TimeSpan.FromSeconds(20);

        public string NotInstalledMessage => string.Format(System.Globalization.CultureInfo.CurrentCulture, AiBridgeLocalizationDictionary.МостДляИИВключёнДляРасширения_0.GetLocalizedString(), _title);
    }
}
