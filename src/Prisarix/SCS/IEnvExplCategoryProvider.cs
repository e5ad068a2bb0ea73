/*
 * Exposes a settable EnvExplCategory with the same shape as IEnvExplCategory, but as a separate
 * interface, so neither implies the other.
 */
using Prisarix.CAE;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Studio.Tree;
using Prisarix.CAE.Model.Markers;
using Prisarix.Kit.Reflection;
using Prisarix.Acad;

namespace Prisarix.SCS
{
    public interface IEnvExplCategoryProvider
    {
        EnvExplCategoryEnum EnvExplCategory { get; set; }
    }
}
