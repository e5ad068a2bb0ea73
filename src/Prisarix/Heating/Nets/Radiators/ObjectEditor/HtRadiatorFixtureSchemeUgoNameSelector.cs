/*
 * Object-editor selector bound to one fixture set; each Select call forwards to
 * SelectFixtureSchemeUgoName on it and returns that result unchanged, without caching.
 */
using Prisarix.Kit.Editors;

namespace Prisarix.Heating.Nets.Radiators.ObjectEditor;

internal class HtRadiatorFixtureSchemeUgoNameSelector : ISelectObjectEditorSelector
{
    private readonly HtRadiatorFixtures _radiatorFixture;

    public HtRadiatorFixtureSchemeUgoNameSelector(HtRadiatorFixtures radiatorFixture)
    {
        _radiatorFixture = radiatorFixture;
    }

    public object Select()
    {
        return _radiatorFixture.SelectFixtureSchemeUgoName();
    }
}
