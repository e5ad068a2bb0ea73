/*
 * Opens the grooming wizard from the CAD context menu. Invoke takes only the first selected object
 * and hands it to the injected wizard service when it is an IScsWireTraceSegment.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.SCS;
using Prisarix.Utils;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.AddIn.CadContextMenu.Grooming
{
    public sealed class GroomingCommandAction
    {
        private readonly IElGroomCableShowWizardService _showWizardService;

        public GroomingCommandAction(IElGroomCableShowWizardService showWizardService)
        {
            Guard.ThrowIf.Argument.IsNull(showWizardService);

            _showWizardService = showWizardService;
        }

        #region Public methods

        public void Invoke([NotNull] IReadOnlyList<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects);

            // FirstOrDefault gives null for an empty list, and the as-cast gives null for any
            // other type, so both cases end in the early return below.
            var obj = objects.FirstOrDefault() as IScsWireTraceSegment;
            if (obj == null)
            {
                return;
            }

            _showWizardService.ShowWizardForm(obj);
        }

        #endregion
    }
}
