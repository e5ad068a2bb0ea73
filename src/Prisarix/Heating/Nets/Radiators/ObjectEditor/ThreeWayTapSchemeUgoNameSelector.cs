/*
 * Object-editor selector bound to one bypass; Select returns whatever
 * SelectThreeWayTapSchemeUgoName yields on each call.
 */
using Prisarix.Kit.Editors;

namespace Prisarix.Heating.Nets.Radiators.ObjectEditor;

internal class ThreeWayTapSchemeUgoNameSelector : ISelectObjectEditorSelector
{
    private readonly Bypass _bypass;

    public ThreeWayTapSchemeUgoNameSelector(Bypass bypass)
    {
        _bypass = bypass;
    }

    public object Select()
    {
        return _bypass.SelectThreeWayTapSchemeUgoName();
    }
}
