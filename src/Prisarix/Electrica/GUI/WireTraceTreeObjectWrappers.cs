/*
 * Builds the wire-trace tree. The root wraps every device, and each wrapper recursively wraps its
 * sub-objects at construction. A sub-fider object gets its typed children or, if there are none,
 * its fiders. A fider shell gets the output fiders from the shell bus builder. Fider nodes show
 * their wire-trace mode as the icon and offer a menu item that flips the mode, saves the fider,
 * refreshes the icon and asks the updater form to refresh its buttons.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Electrica.GUI
{
    public sealed class WireTraceTreeAllObjectsWrapper : ItemCompositeSingleImage
    {
        public IReadOnlyList<IAcadObject> Devices { get; }

        public WireTraceTreeAllObjectsWrapper(IReadOnlyList<IAcadObject> allDevices, IGroupBuildUpdateForm updater)
            : base(CAE.Images.Tree_16x16)
        {
            Guard.ThrowIf.Argument.IsNull(allDevices, nameof(allDevices));
            Guard.ThrowIf.Argument.IsNull(updater, nameof(updater));
            
            // Keeps the same list instance that was passed in, and builds one child wrapper per
            // entry in its order.
            Devices = allDevices;

            Text = WireCommonLocalizationDictionary.AllDeviceObjects.GetLocalizedString();

            foreach (var device in allDevices)
            {
                Children.Add(new WireTraceTreeObjWrp(device, updater));
            }
        }
    }

    public sealed class WireTraceTreeObjWrp : ItemCompositeSingleImage
    {
        private readonly IGroupBuildUpdateForm _updater;
        public IAcadObject RealObject { get; }

        public WireTraceTreeObjWrp(IAcadObject obj, IGroupBuildUpdateForm updater) : base(obj.Image)
        {
            Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
            Guard.ThrowIf.Argument.IsNull(updater, nameof(updater));
            
            _updater = updater;
            
            RealObject = obj;

            Text = obj.TreeText;

            // Replaces the base image with the fider's mode image. Objects that are not fiders
            // keep obj.Image.
            SetFiderImage();

            if (RealObject is ICaeSubFiderObjects so)
            {
                // Children of ICaeSubFiderObjects type take priority. The fiders list is used only
                // when that query returns nothing, never both.
                var subObjs = obj.GetChildren<IAcadObject>(typeof(ICaeSubFiderObjects));

                if (subObjs.Count > 0)
                {
                    foreach (var subObj in subObjs)
                    {
                        Children.Add(new WireTraceTreeObjWrp(subObj, _updater));
                    }
                }
                else
                {
                    foreach (var fider in so.Fiders)
                    {
                        Children.Add(new WireTraceTreeObjWrp(fider, _updater));
                    }
                }
            }
            else if (RealObject is IFidersShell fs)
            {
                // The builder is resolved from the platform on every construction of a shell
                // wrapper. Each output fider is wrapped recursively like any other object.
                var outputFiders = CwPlatform.ResolveNotNull<IShellBusBuilder>().GetOutputFiders(fs);

                foreach (var fider in outputFiders)
                {
                    Children.Add(new WireTraceTreeObjWrp(fider, _updater));
                }
            }
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> menuItems = new List<ContextMenuCommandItem>();

            // Objects that are not fiders get an empty menu rather than null.
            if (RealObject is not ICaeFider fider)
            {
                return menuItems;
            }

            // Only one item is offered: the switch to the opposite of the current mode. Its
            // Enabled value therefore evaluates to true in both branches.
            if (!fider.IsManualWireTraceMode)
            {
                ContextMenuCommandItem mnuSetMode = new ContextMenuCommandItem("_setManualMode",
                    WireCommonLocalizationDictionary.SetManualMode.GetLocalizedString(), null)
                {
                    ClickDelegate = (e) => { SetManualMode(); },
                    Image = ObjectLib.WireCommon.Db.Images.HV_Tree_Fider,
                    Enabled = !fider.IsManualWireTraceMode,
                };
                menuItems.Add(mnuSetMode);                                
            }
            else
            {
                ContextMenuCommandItem mnuSetMode = new ContextMenuCommandItem("_setAutoMode",
                    WireCommonLocalizationDictionary.SetAutoMode.GetLocalizedString(), null)
                {
                    ClickDelegate = (e) => { SetAutoMode(); },
                    Image = ObjectLib.WireCommon.Db.Images.LV_Tree_Fider,
                    Enabled = fider.IsManualWireTraceMode
                };
                
                menuItems.Add(mnuSetMode);
            }

            return menuItems;
        }

        private void SetAutoMode()
        {
            SetFiderManualMode(false);
        }
        private void SetManualMode()
        {
            SetFiderManualMode(true);
        }

        /// <summary>
        /// Sets the flag first, then persists it with SaveMe, then updates the icon and the
        /// updater's buttons, so the UI reflects the saved state.
        /// </summary>
        private void SetFiderManualMode(bool modeValue)
        {
            if (RealObject is not ICaeFider fider)
            {
                return;
            }

            fider.IsManualWireTraceMode = modeValue;
            
            fider.SaveMe();

            SetFiderImage();

            _updater.RefreshButtonState();
        }

        /// <summary>
        /// Also called after each mode change, because WireTraceModeImage depends on
        /// IsManualWireTraceMode.
        /// </summary>
        private void SetFiderImage()
        {
            if (RealObject is not ICaeFider fider)
            {
                return;
            }

            Image = fider.WireTraceModeImage;
        }
    }
}
