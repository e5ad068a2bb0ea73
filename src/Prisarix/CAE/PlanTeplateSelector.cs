/*
 * Adapts a SystemSettings instance to ISelectObjectEditorSelector, so that each Select call
 * returns the result of its SelectPlanTeplate.
 */
using Prisarix.Kit.Editors;

namespace Prisarix.CAE
{
    public class PlanTeplateSelector : ISelectObjectEditorSelector
    {
        private readonly SystemSettings _settings;

        public PlanTeplateSelector(SystemSettings settings)
        {
            _settings = settings;
        }

        public object Select()
        {
            return _settings.SelectPlanTeplate();
        }
    }
}
