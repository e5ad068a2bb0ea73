/*
 * Populates a newly created ElCSwitch and ignores any other object. It creates one section with
 * index 1 and a localized title, attaches it to the switch, and then attaches a ScsCableOut under
 * that section. Both objects are built on the switch's paper id.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.Electrica.Creators;

internal sealed class CSwitchCreator : IDeviceCreator
{
    public void Create(IAcadObject obj)
    {
        if (obj is not ElCSwitch curElCSwitch)
            return;

        var elSwitchSection = curElCSwitch.Net.ObjectFactory.CreateDo<ElSwitchSection>(curElCSwitch.AcId.paperId);
        elSwitchSection.TitleName = LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.SwitchUnit);
        elSwitchSection.SectionIndex = 1;
        curElCSwitch.AddChild(elSwitchSection);

        var scsCableInBoard =
            curElCSwitch.Net.ObjectFactory.CreateDo<ScsCableOut>(curElCSwitch.AcId.paperId);
        elSwitchSection.AddChild(scsCableInBoard);
    }
}
