/*
 * Runs project checks interactively, silently into a result file, or on a given net with an
 * optional show-on-plan button.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.ChecksLib
{
    public interface IProjectChecksRunner
    {
        void RunChecker();
        void RunCheckerInSilentMode(string resultFileName);
        void RunChecker(IAcadNet net, bool isShowOnPlanBtn);
    }
}
