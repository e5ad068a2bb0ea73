/*
 * Adds two buttons to the radiator property grid: one picks a database record for the selected
 * radiators, the other exports them through the heating node service. Picking opens a selection
 * over radiator and heating-node records, starting at the first radiator's DbId; a chosen radiator
 * record becomes the DbId of all radiators, while a chosen node is handed to ImportRadiators. The
 * nested handler runs the same picking from a property-page button, collecting radiators from the
 * edited object or list.
 */
using Prisarix.Heating.Nets.Module;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Heating.DbObjects;
using System.Linq;
using Prisarix.Data;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Kit;
using Prisarix.Data.DbObjects;
using System.Collections;
using System.Collections.Generic;
using System;
using Prisarix.CAE.Localization;

namespace Prisarix.Heating.Nets.Radiators
{
    public sealed class RadiatorMenu : IPropertyGridMenuProvider
    {
        #region handler

        /// <summary>
        /// Property-page variant of the import button; it needs both services, which its
        /// constructor rejects when null.
        /// </summary>
        public sealed class RadiatorDbIdEditorButtonHandler : SyncPropPageButtonHandler
        {
            private readonly IDatabaseProxyComponent _databaseProxyComponent;
            private readonly IHtDeviceNodeService _htDeviceNodeService;

            public RadiatorDbIdEditorButtonHandler(
                IDatabaseProxyComponent databaseProxyComponent,
                IHtDeviceNodeService htDeviceNodeService)
            {
                Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
                Guard.ThrowIf.Argument.IsNull(htDeviceNodeService, nameof(htDeviceNodeService));

                _databaseProxyComponent = databaseProxyComponent;
                _htDeviceNodeService = htDeviceNodeService;
            }

            public override void Do()
            {
                var val = ObjDesc.GetPropertyOwner(PropDesc);
                var radiators = new List<Radiator>();
                // With several objects selected the owner is a list; entries that do not resolve
                // to a Radiator are skipped, so the resulting list may be empty.
                if (val is IList list)
                {
                    foreach (object o in list)
                    {
                        if (EditorHelper.GetObject(o) is Radiator radiator)
                        {
                            radiators.Add(radiator);
                        }
                    }
                }
                else
                {
                    if (EditorHelper.GetObject(val) is Radiator radiator)
                    {
                        radiators.Add(radiator);
                    }
                }
                // An empty list still opens the selection, with -1 as the starting id.
                SetRadiatorFilling(radiators, _databaseProxyComponent, _htDeviceNodeService);
            }
        }

        #endregion

        #region fields


        private readonly IHtDeviceNodeService _htDeviceNodeService;
        private readonly IDatabaseProxyComponent _databaseProxyComponent;

        #endregion

        public RadiatorMenu(IHtDeviceNodeService htDeviceNodeService, IDatabaseProxyComponent databaseProxyComponent)
        {
            _htDeviceNodeService = htDeviceNodeService;
            _databaseProxyComponent = databaseProxyComponent;
        }

        public List<PropertyGridButtonCommandItem> GetToolStripItems(List<object> objs)
        {
            var items = new List<PropertyGridButtonCommandItem>();
            var importFillingNodeItem = new PropertyGridButtonCommandItem(
                "_importNodeButton",
                PlatformLocalizationDictionary.ИмяНаполнения,
                Images.DownloadIcon);
            // Fresh items and handlers are created on every call, so repeated calls do not stack
            // subscriptions on one button.
            importFillingNodeItem.Click += SetRadiatorFilling;
            items.Add(importFillingNodeItem);
            var exportFillingNodeItem = new PropertyGridButtonCommandItem
            {
                AutomationId = "_exportNodeButton",
                Image = Images.ExportedFromFileIcon,
                Text = HtNetsLocalizationDictionary.ЭкспортироватьУзелОтопления.GetLocalizedString(),
                ToolTip = HtNetsLocalizationDictionary.ЭкспортироватьУзелОтопления.GetLocalizedString()
            };
            exportFillingNodeItem.Click += ExportRadiatorFilling;
            items.Add(exportFillingNodeItem);

            return items;
        }

        private void ExportRadiatorFilling(object sender, PropertyGridButtonEventArg e)
        {
            // Cast throws InvalidCastException if any selected object is not a Radiator.
            _htDeviceNodeService.ExportRadiators(
                e.Objects.Cast<Radiator>().ToList());
        }

        private void SetRadiatorFilling(object sender, PropertyGridButtonEventArg e)
        {
            SetRadiatorFilling(
                e.Objects.Cast<Radiator>().ToList(),
                _databaseProxyComponent,
                _htDeviceNodeService);
        }

        private static void SetRadiatorFilling(
            List<Radiator> radiators,
            IDatabaseProxyComponent databaseProxyComponent,
            IHtDeviceNodeService htDeviceNodeService)
        {
            // Example: radiators with DbIds 12 and 30 open the selection at record 12; choosing a
            // radiator record with Id 45 then sets DbId to 45 on both.
            var radiatorId = radiators.Any() ? radiators[0].DbId : -1;
            var importedDataObject = databaseProxyComponent.SelectDataObject(
                new List<Type>
                {
                    typeof (DbRadiator),
                    typeof (DbHtDeviceNode)
                },
                typeof(DbRadiator), radiatorId);
            // A null result leaves every radiator unchanged.
            if (importedDataObject == null)
                return;
            // A radiator record only rewrites DbId; node records go through ImportRadiators below,
            // and any other object type changes nothing.
            if (importedDataObject.Object is DbRadiator)
            {
                foreach (var radiator in radiators)
                    radiator.DbId = importedDataObject.Id;
            }
            var htDeviceNode = importedDataObject.Object as DbHtDeviceNode;
            if (htDeviceNode != null)
                htDeviceNodeService.ImportRadiators(radiators, htDeviceNode);
        }
    }
}
