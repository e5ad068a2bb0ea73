/*
 * Lets the user pick a slave device from a device tree shown in a modal dialog, limited to the
 * slot socket links passed in. The links go into the injected property page filter before the
 * dialog opens, and they are removed from it after the dialog closes. During Initialize the
 * component registers itself in GuiGate. The generic SelectDevice calls the non-generic one
 * through GuiGate, not directly, so it depends on that registration.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.ModuleBase;
using Prisarix.OPS.Interfaces.Gui;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Prisarix.OPS;

[Component]
public sealed class OpsGuiSlotSocketSelector : CwComponent, IGuiSelectOpsSlotSocket {
    public OpsGuiSlotSocketSelector(IOpsPropertyPageFilter opsPropertyPageFilter, IDialogStack dialogStack) {
        Guard.ThrowIf.Argument.IsNull(opsPropertyPageFilter, "opsPropertyPageFilter");
        Guard.ThrowIf.Argument.IsNull(dialogStack, "dialogStack");
        _opsPropertyPageFilter = opsPropertyPageFilter;
        _dialogStack = dialogStack;
    }

    public override void Initialize() {
        //регистрируем себя в GuiGate
        GuiGate.GuiSelectOpsSlotSocket = this;
    }

    public IAcadMasterSlaveObject SelectDevice(IAcadObject device, List<IOpsSlotSocket> links) {
        using var form = new TreePropertyPageForm();
        _opsPropertyPageFilter.SetSuitableLinks(links);
        form.SetFilter(_opsPropertyPageFilter.PropGridTreeFilter);
        form.SetRoot(device);
        // Blocks until the dialog closes. The code after this line then runs whether the user
        // pressed OK or cancelled.
        form.ShowDialogOnOwner(_dialogStack);
        // The device is saved whatever the dialog result is.
        device.Save();
        // Clears the links so that the next use of the shared filter does not see this call's set.
        _opsPropertyPageFilter.ClearSuitableLinks();

        if (form.DialogResult == DialogResult.OK) {
            return form.SelectedItem as IAcadMasterSlaveObject;
        }
        return null;
    }

    public T SelectDevice<T>(IAcadObject device, List<IOpsSlotSocket> links) where T : class, IAcadObject {
        while (true) {
            // Shows the dialog again and again until the user cancels or picks an object that is
            // of type T or has an owner of type T.
            IAcadMasterSlaveObject selObj = GuiGate.GuiSelectOpsSlotSocket.SelectDevice(device, links);
            if (selObj == null)
                return null;
            while (selObj != null) {
                if (selObj is T res) return res;
                // Climbs the owner chain. If the owner found is not an IAcadMasterSlaveObject,
                // selObj becomes null, the inner loop ends and the dialog is shown again.
                selObj = selObj.OwnerWithType<T>() as IAcadMasterSlaveObject;
            }
        }
    }

    private readonly IOpsPropertyPageFilter _opsPropertyPageFilter;
    private readonly IDialogStack _dialogStack;
}
