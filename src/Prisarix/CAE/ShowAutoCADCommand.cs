/*
 * Brings the CAD application window forward through CadWindowHelper, using the injected project
 * service. The command also implements ICommandNoActivateMainForm alongside ICommand. It is always
 * supported, visible and enabled, and Target reads null and ignores writes.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.CAE
{
    /// <inheritdoc />
    public sealed class ShowAutoCADCommand : ICommand, ICommandNoActivateMainForm
    {

        private readonly IEngProjectService _engProjectService;

        /// <inheritdoc />
        public ShowAutoCADCommand(IEngProjectService engProjectService)
        {
            // Checked once here so Do can pass the service on unchecked.
            Guard.ThrowIf.Argument.IsNull(engProjectService);
            _engProjectService = engProjectService;
        }

        /// <inheritdoc />
        public bool Supported => true;

        /// <inheritdoc />
        public bool IsVisible => true;

        /// <inheritdoc />
        public bool Enabled => true;

        /// <inheritdoc />
        public object Target { get => null; set { } }

        /// <inheritdoc />
        public void Do()
        {
            CadWindowHelper.ActivateCadWindow(_engProjectService);
        }

    }
}
