/*
 * Draws a dot field from amplitude points and removes dot fields from an area. DrawGrid filters
 * the install data's points into private FieldDot records, and only when at least one remains does
 * it create a CAD dot field of the requested type on a new net, split the dots into parallel
 * position, tooltip and colour lists, and set size, mode and amplitude range before an optional
 * callback and Save. RemoveDotFieldsFromArea deletes each object of the given type that the area's
 * model data reports inside the area.
 */
using System;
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
        public void DrawGrid<TDotFiled>(IDotFieldInstallData dotFieldInstallData, Action<TDotFiled> beforeSave = null)
            where TDotFiled : AcadDotField
        {
            Guard.ThrowIf.Argument.IsNull(dotFieldInstallData);

            // Only the points that pass the install data's filter become dots; each takes its
            // colour from the amplitude and its tooltip from the install data.
            var dots = new List<FieldDot>();
            foreach (var amplitudePoint in dotFieldInstallData.AmplitudePoints)
            {
                // Null entries are skipped; a null IsPointValidToDraw lets every non-null point
                // through.
                if (amplitudePoint == null
                    || (dotFieldInstallData.IsPointValidToDraw != null && !dotFieldInstallData.IsPointValidToDraw(amplitudePoint)))
                {
                    continue;
                }

                var amplitude = amplitudePoint.Amplitude;
                dots.Add(new FieldDot(
                    amplitudePoint.Point,
                    dotFieldInstallData.GetTooltipForAmplitude(amplitudePoint),
                    dotFieldInstallData.ColorForAmplitudeProvider.GetColor(amplitude),
                    amplitude));
            }

            // Nothing to draw: no dot field is created.
            if (dots.Count == 0)
            {
                return;
            }

            // The as cast yields null when the factory's object isn't a TDotFiled, which the guard
            // below then checks.
            var field = _woObjectFactory.CreateDotField(_netFactory.NewNet(), typeof(TDotFiled)) as TDotFiled;
            Guard.ThrowIf.Variable.IsNull(field);

            // Dots is non-empty here, so both out values are set and the null-forgiving uses below
            // hold.
            GetMinMax(dots, out var minDot, out var maxDot);
            ConvertData(dots, out var dotPositions, out var tooltips, out var rArr, out var gArr, out var bArr);

            // The field stands on its first dot, which lies inside the area, so the area lookup of
            // RemoveDotFieldsFromArea finds it again.
            field.Position = dots[0].Pos;
            field.FieldMode = dotFieldInstallData.Mode;
            // Dot width and height come from the settings' X and Y steps.
            field.DotSize = dotFieldInstallData.Settings.StepX;
            field.DotHeight = dotFieldInstallData.Settings.StepY;
            field.SetData(dotPositions, tooltips, rArr, gArr, bArr);
            // The range comes from the filtered dots only, so points dropped by the filter don't
            // widen it.
            field.SetMinMaxValues(minDot!.Amplitude, maxDot!.Amplitude);

            // The callback sees the fully configured field and can still change it before it is
            // saved.
            beforeSave?.Invoke(field);
            field.Save();
        }

        ///<inheritdoc/>
        public void RemoveDotFieldsFromArea<TDotField>(IAreaContour area)
            where TDotField : AcadDotField
        {
            Guard.ThrowIf.Argument.IsNull(area);
            foreach (var obj in area.Net.ModelAreaData.GetObjectsInsideArea(area, typeof (TDotField), true))
            {
                obj.Delete();
            }
        }


        /// <summary>
        /// Strict comparisons keep the first dot on ties: amplitudes 3, 1, 1, 5 give the second dot
        /// as minimum and the fourth as maximum.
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
        /// The five lists are index-aligned: entry i of each describes dots[i].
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
                // Lux holds the tooltip text built from the install data.
                tooltips.Add(dot.Lux);

                rArr.Add(dot.Color.R);
                gArr.Add(dot.Color.G);
                bArr.Add(dot.Color.B);
            }
        }

        /// <summary>
        /// One drawable dot: its point, tooltip, colour and the amplitude used for the min/max
        /// range.
        /// </summary>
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
