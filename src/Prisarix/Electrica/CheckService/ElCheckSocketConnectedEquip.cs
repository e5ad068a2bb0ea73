/*
 * Flags electrical equipment plugged into a socket whose feeder differs from the socket's own
 * feeder. For every socket that has a feeder, Check passes each slave of each non-null socket
 * section to CheckConsumer. CheckConsumer compares the two feeders and either records one error
 * that names both objects or counts a success.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.CheckService;

/// <summary>
/// Проверка, что розетка и её ТО запитаны от одного фидера
/// </summary>
public sealed class ElCheckSocketConnectedEquip : CaeBaseCheck
{
    public ElCheckSocketConnectedEquip(IAcadNet net) : base(net)
    {
        Text = LocalizationManagerExtension.GetLocalizedString(ElectricaCoreLocalizationDictionary
            .ПодключениеРозеткиИЕёТОКОдномуФидеру);
        NameOfCheck = LocalizationManagerExtension.GetLocalizedString(ElectricaCoreLocalizationDictionary
            .ПроверкаПодключенияРозеткиИЕёТОКОдномуФидеру);
    }

    protected override void Check()
    {
        foreach (var socket in AcadNet.GetNodes<ElSocket>())
        {
            // Опеределям фидер
            var fider = socket.GetChild<ElFiderSlave>()?.Master as ElFider;

            // A socket is skipped, and counted neither way, when it has no feeder slave, no
            // master, or a master that is not an ElFider.
            if (fider == null) continue;

            foreach (var port in socket.SocketSections)
            {
                if (port is null) continue;

                foreach (var portSlave in port.Slaves)
                {
                    CheckConsumer(portSlave, fider, socket);
                }
            }
        }
    }

    // Проверяем через порт подключения ЕёО к розетки
    private void CheckConsumer(IPortSlave portSlave, IAcadObject fider, IAcadObject socket)
    {
        var consumer = portSlave.SlaveOwner as IAcadObject;
        var consumerFider = consumer?.GetChild<ElFiderSlave>()?.Master as ElFider;
        // Consumers without a resolvable feeder are skipped and not counted. Getting past this
        // return also means consumer is non-null, which the null-forgiving TitleName access below
        // relies on.
        if (consumerFider == null) return;

        if (consumerFider != fider)
        {
            var errorCao = new CaeCheckErrorObj(
                string.Format(
                    ElectricaCoreLocalizationDictionary.Розетка__0__ИПотребитель__1__ПодключеныКРазнымФидерам
                        .GetLocalizedString(),
                    socket.TitleName,
                    consumer!.TitleName));

            // The consumer and the socket are both attached, so the single error points at the two
            // objects that disagree.
            errorCao.AddErrorObj(consumer);
            errorCao.AddErrorObj(socket);
            ErrorList.Add(errorCao);
            CountErrorObject++;
        }
        else
            CountSuccObject++;
    }
}
