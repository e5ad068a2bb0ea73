/*
 * Places plane-mount objects vertically by writing a Y offset into their transform matrix. Objects
 * mounted between canals are lifted by half the depth of their cable canal, and every other
 * handled mode is reset to zero. The canal comes from the object itself when it carries one, and
 * otherwise from the pipe traces attached to its main joint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.NetBuilder;
using Prisarix.CAE.ObjectMount;
using Prisarix.Extensions;
using Prisarix.SCS;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.WireCommon.ObjectMount
{
    public sealed class MountTransformService : IMountTransformService
    {
        private readonly IVerticalStructHorizontalTraceResolver _traceResolver;
        private readonly IAcadNetService _netService;

        public MountTransformService(IVerticalStructHorizontalTraceResolver traceResolver, IAcadNetService netService)
        {
            _traceResolver = traceResolver;
            _netService = netService;
        }

        public void ProcessObject(IPlaneMountObject obj)
        {
            switch (obj.PlaneMountType)
            {
                case ObjectMountType.OnSurface:
                    SetYShift(0d, obj);
                    break;
                case ObjectMountType.AutoAdjust:
                    SetYShift(0d, obj);
                    break;
                case ObjectMountType.BeetweenCanals:
                    ProcessCableCanalObject(obj);
                    break;
                case ObjectMountType.AboveTraces:
                    SetYShift(0d, obj);
                    break;
                // Any mount type other than the four handled values is rejected with an exception.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void ProcessCableCanalObject(IPlaneMountObject obj)
        {
            if (obj.PlaneMountType != ObjectMountType.BeetweenCanals) return;
            
            var shift = GetCableCanalPlane(obj);
            SetYShift(shift, obj);
        }

        /// <summary>
        /// Returns half the canal depth, so a depth of 80 yields 40, or 0 when no canal or depth is
        /// found. A canal on the object itself takes precedence over the first canal found among
        /// the joint's traces.
        /// </summary>
        public double GetCableCanalPlane(IPlaneMountObject obj)
        {
            var joint = _netService.GetMainObjectJoint(obj) as IAcadJoint;
            // Without a main joint no traces are looked up, so only the object's own canal can
            // supply the depth.
            var pipeTraceSegmentComponents = joint != null
                ? _traceResolver.GetPipeTraces(obj, joint.AcId).Keys.OfType<IScsTrace>().ToList()
                : new List<IScsTrace>();
            var pipeTraceSegmentComponents1 = pipeTraceSegmentComponents.Select(x => x.Canal).OfType<IScsCabelCanal>();

            var canalControl = (obj as IScsVerticalCableObject)?.Canal;
            var first = pipeTraceSegmentComponents1.FirstOrDefault();
            if (canalControl is IScsCabelCanal cabelCanal)
            {
                first = cabelCanal;
            }

            var shift = first?.CabelCanal?.CabelDepth / 2;

            return shift ?? 0.0;
        }

        private void SetYShift(double shift, IPlaneMountObject obj)
        {
            // A value within Point3d.Tolerance of the current Y counts as unchanged, so Modify is
            // not called for a change that does nothing.
            if (shift.EqualsWithEpsilon(obj.TransformMatrix.Y, Point3d.Tolerance))
            {
                return;
            }
            obj.TransformMatrix.Y = shift;
            obj.Modify();
        }
    }
}
