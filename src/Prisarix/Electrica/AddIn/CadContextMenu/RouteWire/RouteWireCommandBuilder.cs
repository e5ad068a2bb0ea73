/*
 * Contributes the route-wire item to the CAD context menu. Support answers whether the item
 * applies by delegating to a new RouteWireCommandSupportChecker. That checker accepts exactly one
 * object, either an ICaeSubFiderObjects with at least one feeder or an IFidersShell.
 * GetContextMenuCommands returns a single MenuCommand that wraps the injected route-wire command
 * with a localized name and description.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using static Prisarix.PlatformLocalizationDictionary;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.AddIn.CadContextMenu.RouteWire
{
    /// <summary>
    /// Adds the route-wire item; visibility comes from RouteWireCommandSupportChecker.
    /// </summary>
    [CommandBuilder]
    public sealed class RouteWireCommandBuilder : ICommandBuilder
    {
        [NotNull]
        private readonly IRouteWireCadCommand _cadCommand;

        public RouteWireCommandBuilder(IRouteWireCadCommand cadCommand)
        {
            Guard.ThrowIf.Argument.IsNull(cadCommand);

            _cadCommand = cadCommand;
        }

        #region INameable members

        public string Name
        {
            // A fixed identifier for this builder, separate from the command's own Name
            // "ROUTE_WIRE".
            get { return "RouteWireCommandBuilder"; }
        }

        #endregion

        #region Implementation of ICommandBuilder

        /// <summary>
        /// The objects argument is not used, so the item is the same for any selection. Its texts
        /// are looked up again on each call.
        /// </summary>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            var name = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.RouteWire);
            var description = LocalizationManagerExtension.GetLocalizedString(EntireGroupWillBeShownWithThisCommand);
            var menuCommand = new MenuCommand(_cadCommand, name, description, Array.Empty<string>());
            return new List<MenuCommand>
                       {
                           menuCommand
                       };
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            // The checker has no fields, so creating one per call only costs an allocation.
            var checker = new RouteWireCommandSupportChecker();
            return checker.Support(objects);
        }

        #endregion
    }
}
