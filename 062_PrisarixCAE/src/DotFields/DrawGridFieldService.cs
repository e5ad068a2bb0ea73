using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Net;
using Prisarix.Utils;
using Prisarix.Electrica;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.DotFields
{
    /// <summary>
    /// Реализация сервиса рисования сетки точечного поля
    /// </summary>
    [Component]
    public sealed class DrawGridFieldService : IDrawGridFieldService
    {
        /// <summary>
        /// Фабрика объектов Cad
        /// </summary>
        private readonly IWoObjectFactory _woObjectFactory;

        /// <summary>
        /// Фабрика объектов Cad net
        /// </summary>
        private readonly IAcadNetFactory _netFactory;

        /// <summary>Инициализация полей и свойств</summary>
        /// <param name="woObjectFactory">Фабрика объектов Cad</param>
        /// <param name="netFactory">Фабрика объектов Cad net</param>
        public DrawGridFieldService(IWoObjectFactory woObjectFactory, IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(woObjectFactory);
            Guard.ThrowIf.Argument.IsNull(netFactory);
            _woObjectFactory = woObjectFactory;
            _netFactory = netFactory;
        }

        ///<inheritdoc/>
        public void RemoveDotFieldsFromArea<TDotField>(IAreaContour area)
            where TDotField : AcadDotField
        {
            Guard.ThrowIf.Argument.IsNull(area);
            // Deletes every object of the given dot field type that the area lookup returns.
            foreach (var obj in area.Net.ModelAreaData.GetObjectsInsideArea(area, typeof (TDotField), true))
            {
                obj.Delete();
            }
        }


        /// <summary>
        /// The first dot starts both bounds; ties keep the earlier dot. An empty list leaves both
        /// null.
        /// </summary>
        private void GetMinMax(IReadOnlyList<FieldDot> dots, out FieldDot? minDot, out FieldDot? maxDot)
        {
            minDot = null;
            maxDot = null;

            foreach (var dot in dots)
            {
                if (null == minDot || minDot.Amplitude > dot.Amplitude)
                {
                    minDot = dot;
                }

                if (null == maxDot || maxDot.Amplitude < dot.Amplitude)
                {
                    maxDot = dot;
                }
            }
        }

        /// <summary>
        /// Fills parallel lists, one entry per dot in order, so index i refers to the same dot in
        /// every list.
        /// </summary>
        private void ConvertData(
            IReadOnlyList<FieldDot> dots,
            out List<Point3d> dotPositions, 
            out List<string> tooltips,
            out List<int> rArr, out List<int> gArr, out List<int> bArr)
        {
            dotPositions = new List<Point3d>();
            tooltips = new List<string>();
            rArr = new List<int>();
            gArr = new List<int>();
            bArr = new List<int>();

            foreach (var dot in dots)
            {
                dotPositions.Add(dot.Pos);
                tooltips.Add(dot.Lux);

                rArr.Add(dot.Color.R);
                gArr.Add(dot.Color.G);
                bArr.Add(dot.Color.B);
            }
        }

        private sealed class FieldDot
        {
            public FieldDot(Point3d pos, string lux, CwColor color, double amplitude)
            {
                Pos = pos;
                Lux = lux;
                Color = color;
                Amplitude = amplitude;
            }

            public Point3d Pos { get; }

            public string Lux { get; }

            public CwColor Color { get; }

            public double Amplitude { get; }
            
        }
    }
}
