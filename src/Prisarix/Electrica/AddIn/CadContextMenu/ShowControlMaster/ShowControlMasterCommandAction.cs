/*
 * Opens the control cable master for the first selected object by passing its AcId to the injected
 * IScsControlCableMaster. Later objects are ignored.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.SCS;
using Prisarix.Utils;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.AddIn.CadContextMenu.ShowControlMaster
{
    public sealed class ShowControlMasterCommandAction
    {
        [NotNull]
        private readonly IScsControlCableMaster _controlCableMaster;

        public ShowControlMasterCommandAction(IScsControlCableMaster controlCableMaster)
        {
            Guard.ThrowIf.Argument.IsNull(controlCableMaster);
            _controlCableMaster = controlCableMaster;
        }

        #region Public methods

        public void Invoke([NotNull] IReadOnlyList<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects);

            // An empty selection returns without calling the master, which also keeps First()
            // below from throwing.
            if (objects.Count == 0)
            {
                return;
            }

            _controlCableMaster.ShowControlCableMater(objects.First().AcId);
        }

        #endregion
    }
}
