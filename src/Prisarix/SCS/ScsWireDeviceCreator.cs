/*
 * Listens for object creation and adds child objects to each created ScsVerticalCableObject. A
 * cable-out and a cable-slave child are added according to its single-out and single-slave flags.
 * A feeder slave is added when it is a feeder object but not an ICaeSubFiderObjects, and a section
 * slave when it is a section object. Every child is created through the parent's net on the
 * parent's paper. The handler is subscribed in Initialize, so objects created earlier are not
 * handled.
 */
using Prisarix.Acad;
using Prisarix.Acad.Events;
using Prisarix.ModuleBase;
using Prisarix.Electrica;
using System.Linq;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    /// <summary>
    /// Сервис создания объектов, связанных с объектом Устройство. 
    /// </summary>
    [Component]
    public sealed class ScsWireDeviceCreator : CwComponent
    {
        private readonly IObjectCreatorNotifier _objectCreatorNotifier;

        public ScsWireDeviceCreator(IObjectCreatorNotifier objectCreatorNotifier)
        {
            _objectCreatorNotifier = objectCreatorNotifier;
        }

        public override void Initialize()
        {
            _objectCreatorNotifier.ObjectsCreated += OnCreateDevice;
        }

        private void OnCreateDevice(object sender, MultipleObjectsArgs createArg)
        {
            // Only vertical cable objects from each creation batch are handled, one at a time.
            createArg.ArgObjects.OfType<ScsVerticalCableObject>().ToList().ForEach(OnCreateDevice);
        }

        private void OnCreateDevice(ScsVerticalCableObject createdObject)
        {
            // OfType never yields null, so this check matters only for direct calls; the two later
            // steps do their own type tests.
            if (createdObject != null)
            {
                CreateCableObject(createdObject);
            }
            AddFiderSlave(createdObject);
            AddSectionSlave(createdObject);
        }

        private void CreateCableObject(ScsVerticalCableObject cableObj)
        {
            if (cableObj.IsSingleOut)
            {
                var res = cableObj.Net.ObjectFactory.CreateDo<ScsCableOut>(cableObj.AcId.paperId);
                cableObj.AddChild(res);
            }

            if (cableObj.IsSingleSlave)
            {
                var res = cableObj.Net.ObjectFactory.CreateDo<ScsCableSlave>(cableObj.AcId.paperId);
                cableObj.AddChild(res);
            }
            // Saved once after both checks, even when neither flag added a child.
            cableObj.Save();
        }

        private void AddFiderSlave(object obj)
        {
            // Sub-feeder objects get no feeder slave, even if they are also feeder objects.
            if (obj is ICaeSubFiderObjects)
                return;

            var iAcadObj = obj as IAcadObject;
            if (iAcadObj is IFiderObject)
            {
                var instance = iAcadObj.Net.ObjectFactory.CreateDo<ElFiderSlave>(iAcadObj.AcId.paperId);
                iAcadObj.AddChild(instance);
                // The parent is saved again after the feeder slave is added.
                iAcadObj.Save();
            }
        }

        private void AddSectionSlave(object obj)
        {
            var iAcadObj = obj as ISectionObject;
            if (iAcadObj != null)
            {
                var instance = iAcadObj.Net.ObjectFactory.CreateDo<ElSectionSlave>(iAcadObj.AcId.paperId);
                iAcadObj.AddChild(instance);
            }
        }
    }
}
