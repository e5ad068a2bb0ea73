/*
 * Supplies the converter's value list as a new list copied from TbFixtures.VerticalTypesNames; the
 * passed object is ignored.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio;
using Prisarix.WS;

namespace Prisarix.Piping.Common.Design
{
    public class FixtureTypeValuesConverter : ValueListConverter<Object, string>
    {
        protected override List<string> GetValues(object obj)
        {
            return new List<string>(TbFixtures.VerticalTypesNames);
        }
    }
}
