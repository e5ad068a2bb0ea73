/*
 * Tells a type-selecting caller to pick objects of type DbPipe, a fixed choice independent of any
 * state.
 */
using System;
using Prisarix.Data.UI;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Pipes
{
    public class TraveDbIdSelector : IObjectTypeSelector
    {
        public Type SelectType()
        {
            return typeof(DbPipe);
        }
    }
}
