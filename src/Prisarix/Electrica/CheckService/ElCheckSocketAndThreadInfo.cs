/*
 * Checks that each socket's earthing agrees with the threads it requires. A socket passes when
 * Db.HasEarth is true and its RequiredPhaseThreads include a PE thread, or when both are absent.
 * Any other combination gives one error tied to the socket.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using LibLoc = Prisarix.Electrica.Localization.ElectricaCoreLocalizationDictionary;

namespace Prisarix.Electrica.CheckService;

internal sealed class ElCheckSocketAndThreadInfo : CaeBaseCheck
{
    public ElCheckSocketAndThreadInfo(IAcadNet net) : base(net)
    {
        Text = LibLoc.СоответствиеРозетокИПодводимыхКабелейПоЗаземлению.GetLocalizedString<LibLoc>();
        NameOfCheck = LibLoc.ПроверкаСоответствияРозетокИПодводимыхКабелейПоЗаземлению.GetLocalizedString<LibLoc>();
    }

    protected override void Check()
    {
        foreach (var socket in AcadNet.GetNodes<ElSocket>())
        {
            // The socket is cast to IWireThreadObject to reach RequiredPhaseThreads; a single PE
            // thread is enough to set the flag.
            var reqThreadsList = ((IWireThreadObject)socket).RequiredPhaseThreads;
            var hasEarthThread = false;
            foreach (var thread in reqThreadsList)
            {
                if (thread.Phase == ThreadLabel.PE)
                {
                    hasEarthThread = true;
                }
            }

            if ((socket.Db.HasEarth && hasEarthThread) || (!socket.Db.HasEarth && !hasEarthThread))
            {
                CountSuccObject++;
                continue;
            }

            var err = new CaeCheckErrorObj(string.Format(LibLoc.Розетка__0__НеСоответствуетПодключаемомуКабелю.GetLocalizedString<LibLoc>(), socket.TitleName));
            err.AddErrorObj(socket);
            ErrorList.Add(err);
            CountErrorObject++;
        }
    }
}
