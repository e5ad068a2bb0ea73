/*
 * Starts the group-building wizard for the first selected object by passing its AcId to the
 * injected IGroupBuilderWizard. An empty selection does nothing, and any further objects are
 * ignored.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn.CadContextMenu.RouteWire
{
    public sealed class RouteWireCommandAction
    {
        private readonly IGroupBuilderWizard _groupBuilderWizard;

        public RouteWireCommandAction(IGroupBuilderWizard groupBuilderWizard)
        {
            Guard.ThrowIf.Argument.IsNull(groupBuilderWizard);

            _groupBuilderWizard = groupBuilderWizard;
        }

        #region Public methods

        public void Invoke(IReadOnlyList<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects);

            // Returning here keeps First() from throwing on an empty list; the wizard is not
            // touched at all.
            if (objects.Count == 0)
            {
                return;
            }

            // The device id must be set before GroupBuildCommand runs, since the wizard reads it
            // from this property.
            _groupBuilderWizard.SelectedDeviceId = objects.First().AcId;
            _groupBuilderWizard.GroupBuildCommand();
        }

        #endregion
    }
}
