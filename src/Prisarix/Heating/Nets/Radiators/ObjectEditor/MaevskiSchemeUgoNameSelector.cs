/*
 * Object-editor selector bound to one radiator; Select returns whatever SelectMaevskiSchemeUgoName
 * yields on each call.
 */
using Prisarix.Kit.Editors;

namespace Prisarix.Heating.Nets.Radiators.ObjectEditor;

internal class MaevskiSchemeUgoNameSelector : ISelectObjectEditorSelector
{
    private readonly Radiator _radiator;

    public MaevskiSchemeUgoNameSelector(Radiator radiator)
    {
        _radiator = radiator;
    }

    public object Select()
    {
        return _radiator.SelectMaevskiSchemeUgoName();
    }
}
