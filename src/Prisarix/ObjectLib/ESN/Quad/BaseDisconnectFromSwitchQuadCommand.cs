/*
 * Base for quad menu commands that disconnect from one key of a switch; derived classes fix
 * KeyNumber and Name.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN.CadContextMenu.DisconnectFromSwitch;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.Quad;

internal abstract class BaseDisconnectFromSwitchQuadCommand : IQuadMenuCommand
{
    public abstract int KeyNumber { get; }

    public abstract string Name { get; }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        // Offered only when the first selected object is an ElSwitch with at least KeyNumber
        // sections; other selected objects are not checked.
        ElSwitch elSwitch = objects.FirstOrDefault() as ElSwitch;
        return elSwitch != null && elSwitch.SwitchSections.Count >= KeyNumber;
    }

    public void Invoke(ReadOnlyCollection<IAcadObject> objects)
    {
        // The action is built without arguments on each call.
        new DisconnectFromSwitchCommandAction().Invoke(objects, KeyNumber);
    }

    public string Label => string.Format(ElsLocalizationDictionary.ОтключитьВсеОтКлавиши_0_.GetLocalizedString(), ElSwitchSection.ConvertArabicNumbersToRome(KeyNumber));

    public bool SupportMultipleObjects => false;
}
