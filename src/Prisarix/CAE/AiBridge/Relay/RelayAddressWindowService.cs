/*
 * Shows the relay address dialog modally over the owner taken from the dialog stack. Its view
 * model is built from the relay state and the setup's stdio command. Copying goes to the Windows
 * clipboard.
 */
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.UI;
using Prisarix.Utils;
using System.Runtime.InteropServices;
using System.Windows;

namespace Prisarix.CAE.AiBridge.Relay
{
    [Component]
    public sealed class RelayAddressWindowService : IRelayAddressWindow
    {
        private readonly IDialogStack _dialogs;
        private readonly IHttpRelaySetup _setup;

        public RelayAddressWindowService(IDialogStack dialogs, IHttpRelaySetup setup)
        {
            Guard.ThrowIf.Argument.IsNull(dialogs, nameof(dialogs));
            Guard.ThrowIf.Argument.IsNull(setup, nameof(setup));

            _dialogs = dialogs;
            _setup = setup;
        }

        public void Show(HttpRelayState state)
        {
            Guard.ThrowIf.Argument.IsNull(state, nameof(state));

            new RelayAddressWindow
            {
                DataContext = new RelayAddressViewModel(state, _setup.StdioCommand, Copy),
            }.ShowDialogOnOwner(_dialogs);
        }

        /// <summary>
        /// Clipboard.SetText throws an ExternalException when the clipboard cannot be set.
        /// Returning false then leaves the copied mark unchanged instead of failing the command.
        /// </summary>
        private static bool Copy(string text)
        {
            try
            {
                Clipboard.SetText(text);
                return true;
            }
            catch (ExternalException)
            {
                return false;
            }
        }
    }
}
