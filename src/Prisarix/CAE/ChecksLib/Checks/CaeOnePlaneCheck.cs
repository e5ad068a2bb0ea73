/*
 * Checks that area contours, traces and horizontal elements of the net lie in the plane Z = 0, and
 * moves them there on repair. Check sends each node to a test by its type. Contours are tested on
 * their curve points plus the vertices of their contour rectangles. Traces are tested on their
 * vertices, and horizontal-element nodes on their area position. Each tested object adds exactly
 * one success or one error. AutoRepair dispatches the object behind an error in the same type
 * order and sets its Z coordinates to 0, rebuilding contour rectangles. AllAutoRepair applies this
 * to each error in turn.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.Localization;
using Prisarix.Common.Nets;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.ChecksLib.Checks
{
    /// <summary>
    /// Проверяет координату по z контуров,трасс и узлов(объектов проекта).
    /// </summary>
    public sealed class CaeOnePlaneCheck : CaeBaseCheck, IAutoRepairCheck
    {
        /// <summary>
        /// Absolute tolerance on Z: a point with Z = 0.00002 is reported, while one with Z =
        /// 0.000005 passes.
        /// </summary>
        private readonly double _zTolerance = 0.00001;

        /// <summary>
        /// Создает экземпляр класса <see cref="CaeOnePlaneCheck"/>.
        /// </summary>
        public CaeOnePlaneCheck(IAcadNet net) :
            base(net)
        {
            Text        = CaeProjectLocalizationDictionary.КоординатыОбъектов.GetLocalizedString();
            NameOfCheck = CaeProjectLocalizationDictionary.ПоискОбъектовКоторыеНеЛежатВПлоскостиZ_0.GetLocalizedString();
        }

        /// <summary>
        /// Интегрированная проверка.
        /// </summary>
        protected override void Check()
        {
            foreach (var node in AcadNet.Nodes)
            {
                // IAreaContour is tested first, so a node that also is a trace or an AcadNode is
                // checked only as a contour.
                if (node is IAreaContour) CheckRoomContour(node);
                else
                {
                    if (node is AcadTrace) CheckTrace(node);
                    else
                    {
                        // Nodes of none of the three types are ignored and add no count.
                        if (node is AcadNode) CheckWoElement(node as AcadNode);
                    }
                }
            }
        }

        private void CheckRoomContour(INode node)
        {
            var roomNode = node as IAreaContour;
            if (roomNode == null) return;

            var dataPnts = new List<Point3d>();
            dataPnts.AddRange(roomNode.CurvePnts);

            // Contours that are not IAcadContour have no rectangles to add and are judged on their
            // curve points alone.
            var topCounturNode = roomNode as IAcadContour;
            if (topCounturNode == null)
            {
                CheckRoomContour(roomNode, dataPnts);
                return;
            }

            // Rectangle vertices go into the same list, so a raised rectangle fails the contour
            // even when its outline is flat.
            for (var i = 0; i < topCounturNode.CountourRectArray.Count; i++)
            {
                AcadContour.AcadCountourRect rect = topCounturNode.GetContourRect(i);
                dataPnts.AddRange(rect.Vertecies);
            }

            CheckRoomContour(roomNode, dataPnts);
        }

        private void CheckRoomContour(IAreaContour roomNode, List<Point3d> vertexList)
        {
            // проверка контура комнаты
            foreach (var point3d in vertexList)
            {
                // The first point off the plane records one error and returns, so a contour never
                // counts as both error and success. An empty point list counts as success.
                if (Math.Abs(point3d.Z - 0) > _zTolerance)
                {
                    var errorObj = new CaeCheckErrorObj(string.Format(CaeProjectLocalizationDictionary.Контур__0__ЛежитНеВПлоскостиZ_0.GetLocalizedString(), roomNode.TitleName));
                    errorObj.AddErrorObj(roomNode);
                    ErrorList.Add(errorObj);
                    CountErrorObject++;
                    return;
                }

            }

            CountSuccObject++;
        }

        private void CheckTrace(INode node)
        {
            var traceNode = node as AcadTrace;
            if (traceNode == null) return;

            foreach (var data in traceNode.GetVertices())
            {
                // As with contours, the first vertex off the plane ends this trace with one error.
                // A trace with no vertices counts as success.
                if (Math.Abs(data.Z - 0) > _zTolerance)
                {
                    var errorObj = new CaeCheckErrorObj(CaeProjectLocalizationDictionary.ТрассаЛежитНеВПлоскостиZ_0.GetLocalizedString());
                    errorObj.AddErrorObj(traceNode);
                    ErrorList.Add(errorObj);
                    CountErrorObject++;
                    return;
                }
            }
            CountSuccObject++;
        }

        private void CheckWoElement(IAcadNode acadNode)
        {
            // Nodes of any other wise object type return without adding a success or an error.
            if (acadNode.WiseObjectType != WiseObjectType.HorizElement) return;

            if (Math.Abs(acadNode.AreaPosition.Z - 0) > _zTolerance)
            { 
                var errorObj = new CaeCheckErrorObj(CaeProjectLocalizationDictionary.ОбъектЛежитНеВПлоскостиZ_0.GetLocalizedString());
                errorObj.AddErrorObj(acadNode);
                ErrorList.Add(errorObj);
                CountErrorObject++;
            }
            else
            {
                CountSuccObject++;
            }
        }

        /// <summary>
        /// Автоисправление.
        /// </summary>
        public void AutoRepair(CaeCheckErrorObj checkObj)
        {
            // Contour and trace types are tested before the general element branch, matching the
            // order Check uses.
            var obj = this.GetRepairObject<IAcadNode>(checkObj);
            if (obj == null) return;

            if (obj is IAreaContour)
            {
                RepairRoomContour(obj);
                return;
            }

            if (obj is AcadTrace)
            {
                RepairTrace(obj);
                return;
            }

            RepairElement(obj);
        }


        public void AllAutoRepair(IEnumerable<CaeCheckErrorObj> errorObjs)
        {
            foreach (var error in errorObjs)
            {
                AutoRepair(error);
            }
        }

        private void RepairRoomContour(INode node)
        {
            // Only AcadContour is repaired here; an area contour of another type is left as it is.
            var roomNode = node as AcadContour;
            if (roomNode == null) return;

            // Each curve point keeps its X and Y and gets Z = 0; for example, (5, 3, 1.2) becomes
            // (5, 3, 0).
            for (int i = 0; i < roomNode.CurvePnts.Count; i++)
            {
                var point = roomNode.CurvePnts[i];
                var zero = new Point3d(point.X,point.Y,0);
                roomNode.SetVertexPosition(i, zero);
            }

            // Rectangles are saved under their keys from CountourRectArray, so each flattened one
            // can be re-added with the same key.
            var dictForSaveRect = new Dictionary<string, AcadContour.AcadCountourRect>();

            var indexList = roomNode.CountourRectArray;
            for (int i = 0; i < indexList.Count; i++)
            {
                var rect = roomNode.GetContourRect(i);
                rect.PutToZero();
                dictForSaveRect[indexList[i]] = rect;
            }

            // All rectangles are removed before the flattened copies are added back from the
            // dictionary.
            roomNode.RemRects();

            foreach (var addedRect in dictForSaveRect)
            {
                roomNode.AddRect(addedRect.Value.Vertecies, addedRect.Key);
            }

            // The contour's circle position is flattened too, keeping its X and Y.
            var circlePos = new Point3d(roomNode.CirclePos.X, roomNode.CirclePos.Y, 0);
            roomNode.CirclePos = circlePos;
        }

        private void RepairTrace(INode node)
        {
            var traceNode = node as AcadTrace;
            if (traceNode == null) return;

            for (int i = 0; i < traceNode.GetVertexCount(); i++)
            {
                var data = traceNode.GetVertexPosition(i);
                var zero = new Point3d(data.X, data.Y, 0);
                traceNode.SetVertexPosition(i, zero);
            }
        }

        private void RepairElement(INode node)
        {
            var acadNode = node as AcadNode;
            if (acadNode == null) return;

            // Only horizontal elements are lowered, matching the elements Check reports.
            if (acadNode.WiseObjectType != WiseObjectType.HorizElement) return;
            acadNode.SetCadHeight(0);
        }
    }
}
