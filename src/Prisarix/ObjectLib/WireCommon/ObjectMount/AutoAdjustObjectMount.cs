/*
 * Resolves the mounting mode of every plane-mount node in a net. Objects already set to a concrete
 * mode are only repositioned by the mount transform service. Objects in AutoAdjust mode switch to
 * BeetweenCanals when a cable canal gives them a positive plane offset, and to AboveTraces
 * otherwise. Modified objects are saved once, after the whole net has been processed.
 */
using Prisarix.Acad;
using Prisarix.CAE.ObjectMount;

namespace Prisarix.ObjectLib.WireCommon.ObjectMount
{
    /// <summary>
    /// Компонент, который предназначен для автоматической расстановки объектов ГУГО
    /// </summary>
    public sealed class AutoAdjustObjectMount
    {
        private readonly IMountTransformService _mountTransformService;

        /// <param name="service">сервис, осуществляющий работу по преобразованию монтажных объектов</param>
        public AutoAdjustObjectMount(IMountTransformService service)
        {
            Guard.ThrowIf.Argument.IsNull(service, nameof(service));
            _mountTransformService = service;
        }

        public void AutoMountObjects(IAcadNet net)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            
            foreach (var planeMountObject in net.GetNodes<IPlaneMountObject>())
            {
                MountObject(planeMountObject);
            }

            // Saving runs after the loop, so every object changed by MountObject is written in a
            // single pass.
            net.ModelObjects.SaveMeModifiedObjects();
        }

        private void MountObject(IPlaneMountObject planeMountObject)
        {
            if (planeMountObject.PlaneMountType != ObjectMountType.AutoAdjust)
            {
                _mountTransformService.ProcessObject(planeMountObject);
                return;
            }

            ObjectMountType mountType;

            // For example, a canal 60 deep gives a plane of 30, so the object goes between canals;
            // with no canal the plane is 0 and the object goes above traces.
            if (_mountTransformService.GetCableCanalPlane(planeMountObject) > 0)
            {
                mountType = ObjectMountType.BeetweenCanals;
            }
            else
            {
                mountType = ObjectMountType.AboveTraces;
            }

            if (planeMountObject.PlaneMountType == mountType)
                return;
            
            // The type is changed before ProcessObject, so the service applies the offset for the
            // new mode rather than the zero shift used for AutoAdjust.
            planeMountObject.PlaneMountType = mountType;
            _mountTransformService.ProcessObject(planeMountObject);
            planeMountObject.Modify();
        }
    }
}
