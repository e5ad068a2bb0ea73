/*
 * Checks PoE power budgets on every controller node. For each PoE slot socket it sums the PoePower
 * of PoE-enabled devices found as parents of its slave sockets. That sum is compared with the
 * socket's PoePower. Socket sums are also added together, and if the controller's Db is PoE the
 * total is compared with the controller's Db PoePower. Each passing socket or controller adds one
 * success, and each overload adds one error attached to the controller.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule.PoEChecks;

public sealed class OpsPoeCheck : CaeBaseCheck
{
    public OpsPoeCheck(IAcadNet net)
        : base(net)
    {
        this.Text = OpsCoreLocalizationDictionary.ПроверкаPoE.GetLocalizedString();
        this.NameOfCheck = OpsCoreLocalizationDictionary.ПроверкаPoeОписание.GetLocalizedString();
    }

    protected override void Check()
    {
        foreach (var controller in this.AcadNet.Nodes.OfType<IOpsController>())
        {
            this.CheckController(controller);
        }
    }

    /// <summary>
    /// Проверки источника питания.
    /// </summary>
    /// <param name="controllerDevice">Устройство.</param>
    private void CheckController(IOpsController controllerDevice)
    {
        var slotSockets = controllerDevice.GetSlotSockets().Where(s => s.IsPoE).ToList();
        // The total across sockets, including sockets that already failed their own limit.
        double sumProSlot = 0;
        foreach (var slotSocket in slotSockets)
        {
            var slotList = slotSocket.GetSlaveSockets();
            double allSelfPower = 0;
            foreach (var slot in slotList)
            {
                // A slave socket whose parent is not a PoE-capable device yields null, and the
                // pattern below skips it. A device with IsPoE false adds nothing.
                var poeDevice = slot.GetParent<IOpsPoeSupportDevice>() as IOpsPoeSupportDevice;
                if (poeDevice is { IsPoE: true })
                {
                    allSelfPower += poeDevice.PoePower;
                }
            }

            // Added before the per-socket comparison, so an overloaded port still counts toward
            // the controller total.
            sumProSlot += allSelfPower;

            // The comparison is strict: a load equal to the port limit passes. Two devices of 15.4
            // give 30.8, which exceeds a port rated 30 and is reported.
            if (allSelfPower > slotSocket.PoePower)
            {
                this.AddError(controllerDevice, slotSocket);
                continue;
            }
            this.CountSuccObject++;
        }

        // Controllers whose Db is not PoE get no total check, only the per-port checks above.
        if (controllerDevice.Db.IsPoE)
        {
            // Ports summing to 60 on a controller rated 50 produce one error showing 60 and 50.
            if (controllerDevice.Db.PoePower < sumProSlot)
            {
                this.AddError(controllerDevice, sumProSlot);
                return;
            }
            this.CountSuccObject++;
        }
    }

    private void AddError(IOpsController controllerDevice, double sumPower)
    {
        // A null label is replaced with an empty string so the formatted message still builds.
        var label = controllerDevice.Label ?? "";
        var error = string.Format(
            OpsCoreLocalizationDictionary.ДляУстройства_0МощностьОборудованияPoE_1_ПревышаетДопустимое_2
                .GetLocalizedString(),
            label,
            sumPower,
            controllerDevice.Db.PoePower);

        this.AddErrorMessage(error, controllerDevice);
    }

    private void AddError(IOpsController controllerDevice, IOpsSlotSocket slotSocket)
    {
        // The message identifies the port as controller label, " : ", then the socket's TitleName.
        var label = controllerDevice.Label + " : " + slotSocket.TitleName;
        var error = string.Format(
            OpsCoreLocalizationDictionary.МощностьОборудованияPoEПревышаетДопустимоеДляПорта_0.GetLocalizedString(),
            label);

        // The controller is attached as the error object even for a port overload, so the
        // controller is what gets highlighted.
        this.AddErrorMessage(error, controllerDevice);
    }

    /// <summary>
    /// Метод добавляет информацию об ошибке.
    /// </summary>
    /// <param name="errorStr">Ошибка.</param>
    /// <param name="errorObject">Объект.</param>
    private void AddErrorMessage(string errorStr, IAcadObject errorObject)
    {
        var err = new CaeCheckErrorObj(errorStr);
        err.AddErrorObj(errorObject);
        this.ErrorList.Add(err);
        this.CountErrorObject++;
    }
}
