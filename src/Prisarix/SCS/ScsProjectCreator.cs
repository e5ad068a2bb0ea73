/*
 * Object creator that returns a new ScsProject on every Create call.
 */
using Prisarix.Reflection;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    public class ScsProjectCreator : IObjectCreator
    {
        public object Create()
        {
            return new ScsProject();
        }
    }
}
