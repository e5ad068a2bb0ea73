/*
 * Lets the user pick an illuminated object in the drawing and shows a KccForm with that object's
 * curve data. The parameterless GenerateKcc creates and loads a net and asks for a selection
 * through SelectLighting. It then passes the chosen object's Db record to the overload, which
 * builds the dialog and shows it modally. If the user picks nothing, or picks an object that is
 * not an ElLighting, no dialog is shown.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.PM;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Kcc;

[Component]
public sealed class KccService : IKccService
{
    private readonly IScaledSelectionService _scaledSelectionService;
    private readonly IDialogStack _dialogStack;
    private readonly IAcadNetFactory _netFactory;

    public KccService(IScaledSelectionService scaledSelectionService, IDialogStack dialogStack, IAcadNetFactory netFactory)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        Guard.ThrowIf.Argument.IsNull(scaledSelectionService, nameof(scaledSelectionService));
        _scaledSelectionService = scaledSelectionService;
        _dialogStack = dialogStack;
        _netFactory = netFactory;
    }

    public void GenerateKcc()
    {
        // Each call creates and loads its own net before the selection, because SelectLighting
        // opens the picked id from this net.
        var net = _netFactory.NewNet();
        net.Load();
        if (!SelectLighting(net, out var elLighting))
            return;

        GenerateKcc(elLighting.Db);
    }

    public void GenerateKcc(DbElLighting elLighting)
    {
        using var form = new KccForm();
        // A null argument is accepted. The form then gets null data and is still shown, as it is
        // when the lighting has no CurvePm.
        if (elLighting?.CurvePm == null)
            form.SetData(null);
        else
            form.SetData(elLighting.CurvePm);
        // The using declaration disposes the form once the modal dialog returns.
        form.ShowDialogOnOwner(_dialogStack);
    }

    private bool SelectLighting(IAcadNet net, out ElLighting lighting)
    {
        lighting = null;
        var id = _scaledSelectionService.SelectWo("\n" + LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.SelectIlluminated));
        // A null id means the selection produced no object, so nothing is opened and the caller
        // stops.
        if (id.IsNull) return false;

        // The as-cast gives null for any object that is not an ElLighting, and that also reports
        // false.
        lighting = net.OpenObject(id) as ElLighting;
        if (lighting == null) return false;
        
        return true;
    }
}
