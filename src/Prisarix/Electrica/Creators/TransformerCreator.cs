/*
 * Fills a new ElTransformer. It sets the localized title and adds one new fider made by the
 * injected IFiderCreator on the transformer's net and paper id. It then renumbers groups with an
 * empty string argument and saves.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.Creators;

internal sealed class TransformerCreator:IDeviceCreator
{
    private readonly IFiderCreator _fiderCreator;

    public TransformerCreator(IFiderCreator fiderCreator)
    {
        _fiderCreator = fiderCreator;
    }
    public void Create(IAcadObject obj)
    {
        if (obj is not ElTransformer transformer)
            return;

        transformer.TitleName = LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.TransformerUnit);
            
        var fider= _fiderCreator.CreateNewFider(transformer.Net, transformer.AcId.paperId);;

        transformer.AddChild(fider);

        // Нумеруем группы
        transformer.RenumberGroups(string.Empty);

        // Saving comes last, after the child fider and the numbering changes are in place.
        transformer.Save();
    }
}
