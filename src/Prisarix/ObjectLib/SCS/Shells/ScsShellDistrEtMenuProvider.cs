/*
 * Builds the tree context menu for a cabling distribution shell. It takes the base menu and adds a
 * command for automatic shell connection. Clicking the command has the connector service wire the
 * shell, then raises the shell's change notification.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Et;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.EtModel;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.SCS.Shells
{
    [EtModelContextMenuProvider(typeof(ScsShellDistr))]
    public sealed class ScsShellDistrEtMenuProvider : ShellDistrEtMenuProvider
    {
        private readonly IAutoShellConnector _shellConnector;

        public ScsShellDistrEtMenuProvider(ScsShellDistr distr, Prisarix.CAE.IPropertyGridService gridService,
            IShellSchemaGenerator schemaGenerator, IEtModelService modelService, IAutoShellConnector shellConnector)
            : base(distr, gridService, schemaGenerator, modelService)
        {
            Guard.ThrowIf.Argument.IsNull(shellConnector, nameof(shellConnector));

            _shellConnector = shellConnector;
        }

        public override List<ContextMenuCommandItem> GetMenuItems()
        {
            var list = base.GetMenuItems();

            var item = new ContextMenuCommandItem("_autoDistributeShell",
                WireCommonLocalizationDictionary.АвторазводкаКорнуса1207.GetLocalizedString(), OnAutoDistributeShell);

            // Places the command in second position, after the first base item. Insert(1) requires
            // the base list to hold at least one item.
            list.Insert(1, item);
            return list;
        }

        private void OnAutoDistributeShell(MenuItemClickEventArgs eventArgs)
        {
            _shellConnector.AutoConnectShell(Distr);
            // Raised after the connector has run, so listeners to the change see the connected
            // state.
            Distr.OnObjectChanged();
        }
    }
}
