/*
 * Flags every consumer in the net that has no GxlGroupPrp set, adding one error per such consumer
 * with the consumer attached and counting the rest as successes. The check runs only when an
 * IGxlSetter can be resolved and it reports IsSpCalculation.
 */
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.Utils;
using DynamicScsLib = Prisarix.Electrica.Localization.ElectricaCoreLocalizationDictionary;

namespace Prisarix.Electrica.CheckService;

public sealed class ElCheckGxlGroup : CaeBaseCheck
{
    private readonly IGxlSetter _gxlSetter;

    public ElCheckGxlGroup(Acad.IAcadNet net) : base(net)
    {
        Text = Platform.Localization.LocalizationManagerExtension.GetLocalizedString<DynamicScsLib>(DynamicScsLib.ПривязкаТОКГХ);
        NameOfCheck = Platform.Localization.LocalizationManagerExtension.GetLocalizedString<DynamicScsLib>(DynamicScsLib.ПроверкаПривязкиТОКГХ);

        _gxlSetter = CwPlatform.Resolve<IGxlSetter>();
    }

    protected override void Check()
    {
        // With no setter resolved, or with IsSpCalculation off, the check returns without touching
        // either counter, so it shows neither errors nor successes.
        if (_gxlSetter is null)
        {
            return;
        }

        if (!_gxlSetter.IsSpCalculation)
        {
            return;
        }

        foreach (var consumer in AcadNet.GetNodes<ElConsumer>())
        {
            if (consumer.GxlGroupPrp is null)
            {
                var err = new CaeCheckErrorObj(string.Format(Platform.Localization.LocalizationManagerExtension.GetLocalizedString<DynamicScsLib>(DynamicScsLib.УПотребителя__0__НеЗаданаГХ), consumer.TitleName));
                err.AddErrorObj(consumer);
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
