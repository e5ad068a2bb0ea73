/*
 * Constants and helpers for hydraulic calculation along heating paths. A path's pressure loss is
 * the sum over its trace objects. Local resistance is recomputed by walking a path in order: each
 * trace collects the coefficients of the non-trace objects before it and of its joint with the
 * preceding trace. Joint coefficients come from the pipe database, keyed by a connection type
 * classified from how many traces meet at the joint and the angle between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.WS.DbObjects;
using Prisarix.PipingDB;

namespace Prisarix.Heating.Nets.Calc.CalcHelpers {

    internal class HydralicCalcConstants {
        #region Константы
        /// <summary>
        /// C and CoolantFlowConstant are the divisor and multiplier of the coolant-flow formula.
        /// RadiatorHeatCalculator repeats 4.187 and 3.6 as literals, so changing these constants
        /// does not affect it.
        /// </summary>
        public const double C = 4.187;
        public const double CoolantFlowConstant = 3.6;
        public const double WaterDensity = 970;

        public static double MinVelocity {
            get {
                return 0;
            }
        }
        #endregion
    }

    
    internal static class HydralicCalcHelper {

        
        #region Методы

        /// <summary>
        /// Non-trace objects add nothing, and an empty sequence gives 0.
        /// </summary>
        internal static double CalcPreassureLoss(IEnumerable<IHeatingCalcModelObject> objects) {
            return objects.OfType<IHeatingCalcTraceModelObject>()
                .Sum(currentTrace => currentTrace.PressureLossSum);
        }

        /// <summary>
        /// Results depend on the order of objects: each trace's sum is reset when the walk reaches
        /// it, and the next trace may still add to it.
        /// </summary>
        public static void RecalcLocalResistance(IEnumerable<IHeatingCalcModelObject> objects) {
            IHeatingCalcModelObject prevObj = null;
            IHeatingCalcTraceModelObject prevTrace = null;
            // Holds the coefficients of consecutive non-trace objects since the last trace; for
            // example, a valve of 1 followed by a bend of 3 leaves 4. Whatever follows the last
            // trace is never assigned to any trace.
            double pendingCoeff = 0;
            foreach (var obj in objects) {
                if (!(obj is IHeatingCalcTraceModelObject trace)) {
                    pendingCoeff += obj.LocalResistanceCoefficient;
                    prevObj = obj;
                    continue;
                }

                trace.CoefficientsOfLocalResistanceSum = 0;
                if (prevObj != null) {
                    //коэфф сопротивления от соединения trace и prevObj                        
                    if (prevObj is IHeatingCalcTraceModelObject prevObjIsTrace) {
                        // The joint coefficient goes to the trace with the smaller flow. Equal
                        // flows give it to the previous trace.
                        if (prevObjIsTrace.CoolantFlow > trace.CoolantFlow) {
                            trace.CoefficientsOfLocalResistanceSum += CalcCoefficientsOfLocalResistance(trace, prevObj as IHeatingCalcTraceModelObject);
                        } else {
                            prevObjIsTrace.CoefficientsOfLocalResistanceSum += CalcCoefficientsOfLocalResistance(trace, prevObj as IHeatingCalcTraceModelObject);
                        }
                    }
                    //коэфф сопротивления prevObj
                    var prevObjCoeff = prevObj is IHeatingCalcTraceModelObject ? prevObj.LocalResistanceCoefficient : pendingCoeff;
                    // The coefficient between two traces is split evenly; for example, trace A,
                    // then a valve of 2, then trace B adds 1 to each. A previous trace's own
                    // coefficient is split the same way.
                    if (prevTrace != null) {
                        trace.CoefficientsOfLocalResistanceSum += prevObjCoeff / 2;
                        prevTrace.CoefficientsOfLocalResistanceSum += prevObjCoeff / 2;
                    } else {
                        // With no earlier trace, the leading non-trace coefficients go wholly to
                        // this trace; for example, a valve of 2 followed by trace B gives B 2.
                        trace.CoefficientsOfLocalResistanceSum = prevObjCoeff;
                    }
                }

                prevObj = obj;
                prevTrace = trace;
                // Cleared so that fittings already shared out are not counted again at the next
                // trace.
                pendingCoeff = 0;
            }
        }



        /// <summary>
        /// A missing pipe, or a pipe without a local-resistance model, gives 0.
        /// </summary>
        private static double CalcCoefficientsOfLocalResistance(IHeatingCalcTraceModelObject traceVertex, IHeatingCalcTraceModelObject parent) {
            var pipe = PipeProjectDatabase.DbPipe.GetPipe(traceVertex.TraceSegment.PipeDbId);
            if (pipe?.CoefficientOfLocalResistance == null)
                return 0;

            var localResistanceCoefficient = pipe.CoefficientOfLocalResistance.GetCoefficientOfLocalResistance(pipe,
                IdentifyConnectionType(traceVertex, parent) ) ;
            return localResistanceCoefficient;
        }

        private static HtCalcTubeConnectionType IdentifyConnectionType(IHeatingCalcTraceModelObject traceVertex, IHeatingCalcTraceModelObject parent) {
            var childrenTraces = parent.ChildrenVertices.OfType<IHeatingCalcTraceModelObject>().ToList();
            var parentTraces = traceVertex.ParentsVertices.OfType<IHeatingCalcTraceModelObject>().ToList();
            // This total selects the branch below. The comparisons with 1, 10, 45 and 90 treat the
            // angle as degrees.
            var totalTraces = childrenTraces.Count + parentTraces.Count;
            var angle = parent.TraceSegment.CalcAngleToTrace(traceVertex.TraceSegment);
            // Below 10 degrees with unequal diameters this is an expansion or a narrowing; equal
            // diameters fall through to undefined. Otherwise the nearer of 45 and 90 wins; for
            // example, 60 gives 45, and a tie at 67.5 gives 90.
            if (totalTraces == 2) {
                if (angle < 10) {
                    if (traceVertex.Diameter > parent.Diameter) {
                        return HtCalcTubeConnectionType.Расширение;
                    }

                    if (traceVertex.Diameter < parent.Diameter) {
                        return HtCalcTubeConnectionType.Сужение;
                    }
                } else {
                    if (Math.Abs(angle - 45) < Math.Abs(angle - 90)) {
                        return HtCalcTubeConnectionType.Тройник_Колено_Угол_45;
                    }

                    return HtCalcTubeConnectionType.Тройник_Колено_90;
                }
            }

            // Under 1 degree this is a straight through-tee. Within 10 of 90 it is a turning tee
            // when there are two parent traces, a 180 tee when the first two child traces are
            // parallel, and a plain tee otherwise. Other angles fall through to undefined.
            if (totalTraces == 3) {
                if (angle < 1) {
                    return HtCalcTubeConnectionType.Тройник_Промежуточный_Прямой;
                }

                if (Math.Abs(angle - 90) < 10) {
                    if (parentTraces.Count == 2)
                        return HtCalcTubeConnectionType.Тройник_Прямой_Поворот;

                    //child: [0],[1][2]; parent[1] или child[2]:[0]; parent[1]
                    if (childrenTraces[0].TraceSegment.CheckTraceParallelism(childrenTraces[1].TraceSegment))
                        return HtCalcTubeConnectionType.Тройник_180;

                    return HtCalcTubeConnectionType.Тройник;
                }
            }

            // Within 10 degrees of 90 this is a cross, otherwise a simple cross.
            if (totalTraces > 3) {
                if (Math.Abs(angle - 90) < 10)
                    return HtCalcTubeConnectionType.Крестовина;

                return HtCalcTubeConnectionType.КрестовинаПростая;
            }

            // Reached for fewer than two traces and for the angle cases left unmatched above.
            return HtCalcTubeConnectionType.НеОпределен;
        }
        #endregion
    }
}
