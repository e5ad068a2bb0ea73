/*
 * Makes the type selection always DbPipe, regardless of context or state.
 */
using System;
using Prisarix.Data.UI;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Pipes
{
    public class VerticalPipeUserDbIdSelector : IObjectTypeSelector
    {
        public Type SelectType()
        {
            return typeof(DbPipe);
        }
    }
}
