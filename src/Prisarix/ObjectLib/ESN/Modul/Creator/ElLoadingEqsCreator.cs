/*
 * Reacts to newly created objects. In Generating mode it asks the user once for a technical
 * equipment choice and applies it to all created ElLoadingEq objects. Then, in every mode, it
 * gives each ElLoadingEq a new ElSocketSlave child. Events are handled only after Initialize
 * subscribes.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Events;
using Prisarix.Common.Guard;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.Utils;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;

namespace Prisarix.ObjectLib.ESN.Modul.Creator
{
    [Component]
    public sealed class ElLoadingEqsCreator : CwComponent
    {
        private readonly IObjectCreatorNotifier _objectCreatorNotifier;
        private readonly IGxlSetter _gxlSetter;
        public ElLoadingEqsCreator(IObjectCreatorNotifier objectCreatorNotifier, IGxlSetter gxlSetter)
        {
            Guard.ThrowIf.Argument.IsNull(gxlSetter, nameof(gxlSetter));
            Guard.ThrowIf.Argument.IsNull(objectCreatorNotifier, nameof(objectCreatorNotifier));
            _objectCreatorNotifier = objectCreatorNotifier;
            _gxlSetter = gxlSetter;
        }

        public override void Initialize()
        {
            _objectCreatorNotifier.ObjectsCreated += OnCreated;
        }

        private void OnCreated(object sender, MultipleObjectsArgs args)
        {
            // The selection dialog is shown only in Generating mode; the socket slaves below are
            // added in every mode.
            if (args.CreationMode == ObjectCreationMode.Generating)
            {
                AskUserForTechnicalEquip(args.ArgObjects);
            }

            foreach (ElLoadingEq loading in args.ArgObjects.OfType<ElLoadingEq>())
            {
                AddSocketSlaveToObject(loading);
            }
            
        }

        private void AskUserForTechnicalEquip(IReadOnlyCollection<IAcadObject> createdObjects)
        {
            var eqs = createdObjects.OfType<ElLoadingEq>().ToList();
            if (eqs.IsEmpty())
            {
                return;
            }
            // The first equipment's current value and default category seed the dialog; with three
            // created loads, the user answers once and all three receive the choice.
            var weakEq = eqs[0];
            var dlg = _gxlSetter.SelectTeDelegate(weakEq.TechEquipPrp, weakEq.DefaultLoadingCategory);
            // Any result that is not a TechnicalEquip leaves every load unchanged.
            var te = dlg as TechnicalEquip;
            if(te != null)
            eqs.ForEach(loadingEq => loadingEq.TechEquipPrp = te);
        }

        private static void AddSocketSlaveToObject(IAcadObject loading)
        {
            // The slave is made by the load's own net factory on the load's paper; if that yields
            // no ElSocketSlave, nothing is added.
            var socketSlave = loading.Net.ObjectFactory.CreateDo(typeof(ElSocketSlave), loading.AcId.paperId) as ElSocketSlave;
            if (socketSlave != null)
                loading.AddChild(socketSlave);
        }
    }
}
