/*
 * A circle marker that keeps its height on a pipe trace. When its view is recalculated and it
 * belongs to a TbTrace, the trace updates it first and then RecalcHeight shifts it. Center.Z is
 * raised by the Z offset of its position on the trace, while X and Y stay as stored.
 */
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Pipes;
using Prisarix.PipingDB.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using System;

namespace Prisarix.Piping.Common.Fixture
{
    [UgoType(6059, Text = PipingDBLocalizationDictionary.КруглыйМаркер, Version = 3)]
    public sealed class TbCircleMarker : AcadNode, INeedableUpdate, ITbObject
    {
        public const int Version = 3;

        public TbCircleMarker(IAcadNet net)
            : base(net)
        {
        }

        /// <summary>
        /// Пересчитывает элемент
        /// </summary>
        protected override void OnRecalcView()
        {
            var thisTrace = AcadTrace.GetElementTrace(this) as TbTrace;
            if (thisTrace is not null)
            {
                thisTrace.UpdateObjectOnThisTrace(this, true);
                RecalcHeight();
            }
        }

        public void RecalcHeight()
        {
            Point3d positionOnTrace = AcadTrace.GetPositionOnTrace(this); // получим смещение объекта относительно трассы

            using var dataAccess = GetDataAccess();
            // For example, a stored Center.Z of 2.0 and a trace offset Z of 0.5 give a Center3D of
            // (X, Y, 2.5).
            var zCenter = dataAccess.WoElement.Center.Z + positionOnTrace.Z; // получим координату трасссы, затем — прибавим координату объекта на трассе
            Point3d center = new Point3d(dataAccess.WoElement.Center.X, dataAccess.WoElement.Center.Y, zCenter);
            dataAccess.WoElement.Center3D = center;
        }
    }
}
