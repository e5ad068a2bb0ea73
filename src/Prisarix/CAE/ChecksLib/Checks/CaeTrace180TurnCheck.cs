/*
 * Finds traces that have a zero-length segment or a turn close to 180 degrees, and repairs them by
 * removing a vertex or deleting the trace. Check walks every non-schema trace and compares each
 * segment with the one before. It records at most one error per trace, stopping at the first
 * fault. AutoRepair deletes traces with two or fewer vertices, switching to the trace's paper and
 * back around the deletion. Otherwise it removes one vertex at the first fault, so each call
 * removes at most one vertex.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.ChecksLib.Checks
{
    /// <summary>
    /// Проверяет трассы на наличие сегментов с углами, близкими к 180 и сегментов нулевой длины
    /// </summary>
    public sealed class CaeTrace180TurnCheck : CaeBaseCheck, IAutoRepairCheck
    {
        /// <summary>
        /// Создает экземпляр класса <see cref="CaeTrace180TurnCheck"/>.
        /// </summary>
        /// <param name="net">Сеть.</param>
        public CaeTrace180TurnCheck(IAcadNet net) :
            base(net)
        {
            Text = CaeProjectLocalizationDictionary.ГеометрияТрасс.GetLocalizedString();
            NameOfCheck = CaeProjectLocalizationDictionary.ПоискТрассВКоторыхПрисутствуетПоворотНа180_ИлиСегменты0_ойДлины.GetLocalizedString();
        }

        /// <summary>
        /// The threshold is 175/180 of the angle MathUtils gives for two opposite vectors, i.e. a
        /// 175-degree turn in the same units. Any larger angle counts as nearly reversing.
        /// </summary>
        private readonly double _piVal = MathUtils.AngleBetweenVectors(new Point3d(1, 0, 0), new Point3d(-1, 0, 0)) * 175 / 180;

        /// <summary>
        /// Интегрированная проверка.
        /// </summary>
        protected override void Check()
        {
            foreach (var node in AcadNet.Nodes)
            {
                var traceNode = node as AcadTrace;
                if (traceNode == null) continue;
                if (traceNode is ISchemaObject) continue;

                var vertexArray = traceNode.GetVertices();
                // prevSegment is assigned on the first iteration before any comparison, so this
                // default is never compared.
                var prevSegment = new Point3d();
                // Keeping the count before the loop lets the trace count as a success only when
                // the loop added no error.
                var errorsBefore = CountErrorObject;
                // Starting at 1 means a trace with fewer than two vertices has no segments and
                // counts as success.
                for (var i = 1; i < vertexArray.Length; i++)
                {
                    var segment = vertexArray[i] - vertexArray[i - 1];
                    // A segment no longer than Point3d.Tolerance counts as zero length. The break
                    // keeps the error count at one per trace.
                    if (segment.Length() <= Point3d.Tolerance)
                    {
                        var errorObj = new CaeCheckErrorObj(string.Format(CaeProjectLocalizationDictionary.ТрассаИмеетСегмент0_йДлины__0_.GetLocalizedString(), node));
                        errorObj.AddErrorObj(traceNode);
                        ErrorList.Add(errorObj);
                        CountErrorObject++;
                        break;
                    }

                    // The first segment has nothing to compare with, so only its length is tested.
                    if (i == 1)
                    {
                        prevSegment = segment;
                        continue;
                    }

                    // Example: vertices (0,0,0), (10,0,0), (5,0,0) give segments (10,0,0) and
                    // (-5,0,0). These point in opposite directions, so the angle is above the
                    // threshold.
                    if (MathUtils.AngleBetweenVectors(prevSegment, segment) > _piVal)
                    {
                        var errorObj = new CaeCheckErrorObj(string.Format(CaeProjectLocalizationDictionary.ТрассаИмеетПоворотБлизкийК180___0_.GetLocalizedString(), node));
                        errorObj.AddErrorObj(traceNode);
                        ErrorList.Add(errorObj);
                        CountErrorObject++;
                        break;
                    }

                    prevSegment = segment;
                }

                // A trace that got an error above is not counted as a success too.
                if (CountErrorObject == errorsBefore) CountSuccObject++;
            }
        }

        /// <summary>
        /// Автоисправление.
        /// </summary>
        /// <param name="checkObj">Объект проверки, вызвавший ошибку.</param>
        public void AutoRepair(CaeCheckErrorObj checkObj)
        {
            var acadTrace = this.GetRepairObject<AcadTrace>(checkObj);
            if (acadTrace == null) return;

            var vertexArray = acadTrace.GetVertices();
            // With two or fewer vertices there is at most one segment, and removing a vertex would
            // leave no segment, so the whole trace is deleted.
            if (vertexArray.Length <= 2)
            {
                DeleteTrace(acadTrace);
                return;
            }
            
            DeleteZeroLengthSegments(vertexArray, acadTrace);
        }

        private void DeleteZeroLengthSegments(IReadOnlyList<Point3d> vertexArray, AcadTrace acadTrace)
        {
            // At least three vertices exist here, so indexes 0 and 1 are valid. The first
            // iteration compares the first segment with itself.
            var prevSegment = vertexArray[1] - vertexArray[0];
            for (var i = 1; i < vertexArray.Count; i++)
            {
                var segment = vertexArray[i] - vertexArray[i - 1];
                if (segment.Length() <= Point3d.Tolerance)
                {
                    // A zero-length first segment removes vertex 1, and a later one removes its
                    // start vertex i - 1. Either way, one of the two coinciding points goes.
                    if (i == 1)
                    {
                        acadTrace.RemoveVertex(i);
                        break;
                    }
                    acadTrace.RemoveVertex(i - 1);
                    break;
                }

                if (MathUtils.AngleBetweenVectors(prevSegment, segment) > _piVal)
                {
                    // At a near-180 turn, the vertex where the trace reverses is removed. For
                    // example, (0,0), (10,0), (5,0), (5,5) becomes (0,0), (5,0), (5,5).
                    acadTrace.RemoveVertex(i - 1);
                    break;
                }

                prevSegment = segment;
            }
        }

        private static void DeleteTrace(IAcadObject acadTrace)
        {
            // The trace is deleted on its own paper, and the current paper is remembered so it can
            // be shown again.
            var currentPaperId = CwPlatform.ResolveNotNull<IAcadDBSetter>().GetCurrentPaperId();
            var paperId        = acadTrace.AcId.paperId;

            if (paperId != currentPaperId) ShowPaper(paperId);

            try
            {
                acadTrace.Delete();
            }
            finally
            {
                // Restoring runs in finally, even if Delete throws, and is skipped when the
                // current paper id is -1.
                if (paperId != currentPaperId && currentPaperId != -1) ShowPaper(currentPaperId);
            }
        }

        private static void ShowPaper(int paperId)
        {
            var iface        = CwPlatform.ResolveNotNull<IEngProjectService>();
            var strPaperName = string.Empty;

            // The paper is looked up by id to get its name, which is what ShowPaper takes.
            iface.GetPaperName(paperId, out strPaperName);
            iface.ShowPaper(strPaperName);
        }

        public void AllAutoRepair(IEnumerable<CaeCheckErrorObj> errorObjs)
        {
            foreach (var error in errorObjs)
            {
                AutoRepair(error);
            }
        }
    }
}
