/*
 * Flags consumers whose GxlGroupPrp is set but reports IsValid as false, one error per consumer
 * with the consumer attached. It is gated the same way as the group presence check: nothing
 * happens unless an IGxlSetter resolves and IsSpCalculation is true.
 */
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.Utils;
using DynamicScsLib = Prisarix.Electrica.Localization.ElectricaCoreLocalizationDictionary;

namespace Prisarix.Electrica.CheckService;

public sealed class ElCheckGxlGroupTable : CaeBaseCheck
{
    private readonly IGxlSetter _gxlSetter;

    public ElCheckGxlGroupTable(Acad.IAcadNet net) : base(net)
    {
        Text = Platform.Localization.LocalizationManagerExtension.GetLocalizedString<DynamicScsLib>(DynamicScsLib.ПравильностьЗаданияГХ);
        NameOfCheck = Platform.Localization.LocalizationManagerExtension.GetLocalizedString<DynamicScsLib>(DynamicScsLib.ПроверкаЗначенияПараметра_Таблица_Кс_Ко__);

        _gxlSetter = CwPlatform.Resolve<IGxlSetter>();
    }

    protected override void Check()
    {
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
            // A consumer with no GxlGroupPrp at all falls into the else branch and counts as a
            // success here; only a group that is present but invalid is an error.
            if (consumer.GxlGroupPrp is not null && !consumer.GxlGroupPrp.IsValid)
            {
                var err = new CaeCheckErrorObj(string.Format(Platform.Localization.LocalizationManagerExtension.GetLocalizedString<DynamicScsLib>(DynamicScsLib.УПотребителя__0__НеЗаданПараметр_Таблица_Кс_Ко__), consumer.TitleName));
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
