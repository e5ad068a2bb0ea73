/*
 * Compares each socket's ActualPoleCount with the phase count of the equipment tied to it. A
 * socket with connected equipment fails if any attached IElLoadingEq has a different pole count.
 * Otherwise it fails when its LoadingAssignment is TechEquipment and its TechEquipPrp has a
 * different PhaseCount. Each socket yields exactly one result.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.ESN;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Linq;
using LibLoc = Prisarix.Electrica.Localization.ElectricaCoreLocalizationDictionary;

namespace Prisarix.Electrica.CheckService;

public sealed class ElCheckSocketAndTePhasesAreSame : CaeBaseCheck
{
    public ElCheckSocketAndTePhasesAreSame(IAcadNet net) : base(net)
    {
        Text = LibLoc.СоответствиеФазностиРозеткиИПодключенногоКНейТо.GetLocalizedString<LibLoc>();
        NameOfCheck = LibLoc.ПроверкаСоответствияФазностиРозеткиИФазностиПодключенногоКНейТо.GetLocalizedString<LibLoc>();
    }

    protected override void Check()
    {
        foreach (var socket in AcadNet.GetNodes<ElSocket>())
        {
            CheckSocket(socket);
        }
    }

    private void CheckSocket(IElSocket socket)
    {
        if (socket.IsTeConnected)
        {
            // Attached consumers that are not IElLoadingEq are ignored. The mismatching ones are
            // collected so they can be attached to the error along with the socket.
            var otherPhaseTe = socket.GetAttachedConsumers().OfType<IElLoadingEq>().Where(te => te.ActualPoleCount() != socket.ActualPoleCount()).ToArray();
            if (otherPhaseTe.Any())
            {
                AddError(socket, otherPhaseTe);
            }
            else
            {
                CountSuccObject++;
            }
        }
        else
        {
            if (socket.LoadingAssignment == LoadingAssignment.TechEquipment && socket.TechEquipPrp != null &&
                socket.TechEquipPrp.PhaseCount != socket.ActualPoleCount())
            {
                // In this branch there are no connected consumers to point at, so an empty list
                // leaves only the socket on the error.
                AddError(socket, new IElLoadingEq[0]);
            }
            else
            {
                CountSuccObject++;
            }
        }
    }

    /// <summary>
    /// Builds one error per socket, whatever the number of mismatching items, and adds one to the
    /// error count.
    /// </summary>
    private void AddError(IAcadObject socket, IEnumerable<IElLoadingEq> otherPhaseTe)
    {
        var err = new CaeCheckErrorObj(string.Format(LibLoc.НеСоответствуетФазностьРозетки__0__ИПодключенногоКНейТо.GetLocalizedString<LibLoc>(), socket.TitleName));
        err.AddErrorObj(socket);

        foreach (var item in otherPhaseTe)
        {
            err.AddErrorObj(item);
        }

        ErrorList.Add(err);
        CountErrorObject++;
    }
}
