/*
 * Lets UI tests create and open plans in the first project of the current studio workspace. Both
 * methods return false when the workspace holds no projects, and they never look past index 0.
 */
using System.Linq;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.CAE.UITests.API
{
    [Component]
    public class StudioPlanService : Prisarix.API.IStudioPlanService
    {
        private readonly IEngProjectService _engProjectService;

        /// <inheritdoc />
        public StudioPlanService(IEngProjectService engProjectService)
        {
            Guard.ThrowIf.Argument.IsNull(engProjectService);
            _engProjectService = engProjectService;
        }

        public bool CreatePlan(string planName)
        {
            if (Prisarix.Studio.Studio.Instance.Workspace.Projects.Count == 0)
            {
                return false;
            }

            // True is returned without checking what CreatePlan did.
            CaeProjectItemManager.CreatePlan(Prisarix.Studio.Studio.Instance.Workspace.Projects[0], planName);

            return true;
        }

        public bool OpenPlan(string name)
        {
            if (Prisarix.Studio.Studio.Instance.Workspace.Projects.Count == 0)
            {
                return false;
            }

            // Each document is cast to IObjectProvider to reach its object. The first Plan whose
            // PaperName equals name by ordinal, case-sensitive comparison wins. No match returns
            // false.
            var plan = Prisarix.Studio.Studio.Instance.Workspace.Projects[0].Documents.Cast<Prisarix.Studio.Solution.IDocument>()
                .Select(document => ((Prisarix.Studio.Tree.IObjectProvider<object>)document).Object)
                .OfType<Plan>()
                .FirstOrDefault(plan => plan.PaperName == name);

            if (plan == null)
            {
                return false;
            }

            // Success means ShowPaper returned Eok. Any other error code gives false.
            return CadWindowHelper.ShowPaper(_engProjectService, plan.Path) == Acad.ErrCode.Eok;
        }
    }
}
