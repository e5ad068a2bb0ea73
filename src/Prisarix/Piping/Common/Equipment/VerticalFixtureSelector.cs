/*
 * Object type selector that maps the wrapped fixture's FixtureType to a concrete type through
 * TbFixtures, reading it on each SelectType call.
 */
using System;
using Prisarix.Data.UI;
using Prisarix.Piping.Common.Fixture;
using Prisarix.WS;

namespace Prisarix.Piping.Common.Equipment;

public class VerticalFixtureSelector : IObjectTypeSelector
{
    private readonly TbVerticalPipeFixture _verticalPipe;

    public VerticalFixtureSelector(TbVerticalPipeFixture verticalPipe)
    {
        _verticalPipe = verticalPipe;
    }

    public Type SelectType()
    {
        return TbFixtures.GetTypeByEnum(_verticalPipe.FixtureType);
    }
}
