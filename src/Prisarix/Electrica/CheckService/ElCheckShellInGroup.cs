/*
 * Flags every shell that is not a sub-board and has no input feeders, attaching the shell to the
 * error. Shells with at least one input feeder count as successes, and sub-boards are skipped
 * without being counted.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;
using Loc = Prisarix.Electrica.Localization.ElectricaCoreLocalizationDictionary;

namespace Prisarix.Electrica.CheckService;

public sealed class ElCheckShellInGroup : CaeBaseCheck
{
    public ElCheckShellInGroup(IAcadNet net)
        : base(net)
    {
        Text = Loc.НаличиеВводныхФидеровШкафов.GetLocalizedString<Loc>();
        NameOfCheck = Loc.ПроверкаНаличияВводныхФидеровШкафов.GetLocalizedString<Loc>();
    }

    protected override void Check()
    {
        var shellList = AcadNet.GetNodes<IShell>();
        foreach (var shell in shellList)
        {
            if (shell.IsSubBoard)
            {
                continue;
            }

            // A shell counts once here, whatever the number of its input feeders.
            if (shell.InputFiders.Count == 0)
            {
                var err = new CaeCheckErrorObj(string.Format(Loc.Шкаф__0__НеИмеетНиОдногоВходногоАвтомата.GetLocalizedString<Loc>(), shell.TitleName));
                err.AddErrorObj(shell);
                ErrorList.Add(err);
                CountErrorObject++;
            }
            else
            {
                CountSuccObject++;
            }
        }
    }
}
