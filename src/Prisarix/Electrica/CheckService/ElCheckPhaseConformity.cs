/*
 * Checks, shell by shell, that the outgoing feeders match the phases of the incoming ones. Shells
 * without input feeders are skipped, as are shells where any input feeder's PhaseCount is
 * Двухфазный. For the rest, the output feeders from IShellBusBuilder are walked twice. The first
 * pass flags each one whose PhaseCount is Двухфазный. The second pass runs only when the shell has
 * exactly one input feeder and flags each output feeder whose PhaseVal differs from that feeder's.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using DynamicScsLib = Prisarix.Electrica.Localization.ElectricaCoreLocalizationDictionary;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica.CheckService;

public sealed class ElCheckPhaseConformity : CaeBaseCheck
{
    /// <summary>
    /// Resolved with ResolveNotNull in the constructor and used only to list a shell's output
    /// feeders.
    /// </summary>
    [NotNull] private readonly IShellBusBuilder _shellBusBuilder;

    public ElCheckPhaseConformity(IAcadNet net) : base(net)
    {
        Text = LocalizationManagerExtension.GetLocalizedString<DynamicScsLib>(DynamicScsLib.СоответствиеФазностиФидеровВнутриШкафа);
        NameOfCheck = LocalizationManagerExtension.GetLocalizedString<DynamicScsLib>(DynamicScsLib.ПроверкаСоответствияФазностиФидеровВнутриШкафа);

        _shellBusBuilder = CwPlatform.ResolveNotNull<IShellBusBuilder>();
    }

    protected override void Check()
    {
        var shellList = AcadNet.GetNodes<IShell>();
        foreach (var shell in shellList)
        {
            if (shell.InputFiders.Count != 0)
            {
                // Starts at ONE and switches to Двухфазный on the first such input feeder; the
                // break is enough, since one such feeder is all it takes to skip the shell.
                var phCount = DbFider.PhaseCountEnum.ONE;
                var inputFiders = shell.InputFiders;
                foreach (var fider in inputFiders)
                {
                    if (fider.PhaseCount == DbFider.PhaseCountEnum.Двухфазный)
                    {
                        phCount = DbFider.PhaseCountEnum.Двухфазный;
                        break;
                    }
                }

                var phVal = ElPhaseEnum.Undefined;
                if (phCount == DbFider.PhaseCountEnum.Двухфазный)
                {
                    continue;
                }

                // Only a single input feeder gives a reference phase. With two or more, phVal
                // stays Undefined and the second pass below does nothing for this shell.
                if (inputFiders.Count == 1)
                {
                    phVal = inputFiders[0].PhaseVal;
                }

                IPortMaster portMaster = shell;
                var outputFiders = _shellBusBuilder.GetOutputFiders(portMaster);
                foreach (var busFider in outputFiders)
                {
                    if (busFider.PhaseCount == DbFider.PhaseCountEnum.Двухфазный)
                    {
                        // The error text names the output feeder and the shell title taken from
                        // its MainAcadNodeOwner.
                        var data = new CaeCheckErrorObj(string.Format(LocalizationManagerExtension.GetLocalizedString<DynamicScsLib>(DynamicScsLib.ОтходящаяГруппа__0__Шкафа__1__ИмеетБольшееКоличествоФазЧемВводнаяГруппаШкафа), busFider.TitleName, busFider.MainAcadNodeOwner.TitleName));
                        data.AddErrorObj(busFider);
                        ErrorList.Add(data);
                        CountErrorObject++;
                    }
                    else
                    {
                        CountSuccObject++;
                    }
                }

                foreach (var busFider in outputFiders)
                {
                    if (phVal == ElPhaseEnum.Undefined)
                    {
                        continue;
                    }

                    if (busFider.PhaseVal != phVal)
                    {
                        var data = new CaeCheckErrorObj(string.Format(LocalizationManagerExtension.GetLocalizedString<DynamicScsLib>(DynamicScsLib.ФазаОтходящейГруппы__0__Шкафа__1__НеСоответствуетФазеВводногоОднофазногоФидера), busFider.TitleName, busFider.MainAcadNodeOwner.TitleName));
                        data.AddErrorObj(busFider);
                        ErrorList.Add(data);
                        CountErrorObject++;
                    }
                    else
                    {
                        CountSuccObject++;
                    }
                }
            }
        }
    }
}
