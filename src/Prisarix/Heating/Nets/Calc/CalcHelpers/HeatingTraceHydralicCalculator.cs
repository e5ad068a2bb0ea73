/*
 * Hydraulic formulas for heating traces. Coolant flow is computed from the heat load and the
 * temperature drop. Friction resistivity and velocity are delegated to the pipe's pressure-loss
 * model, and local-resistance pressure loss is computed from velocity.
 */
using Prisarix.WS.DbObjects;
using System;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Utils;

namespace Prisarix.Heating.Nets.Calc.CalcHelpers {
    [Component]
    internal sealed class HeatingTraceHydralicCalculator : IHeatingTraceHydralicCalculator {

        #region Методы
        /// <summary>
        /// Flow = 3.6·heat·b1·b2 / (4.187·(feed−return)), rounded to 0.1; for example, heat 1000 at
        /// 90/70 gives 3600/83.74 ≈ 43.0. Equal feed and return temperatures give infinity.
        /// </summary>
        public double CalcCoolantFlow(double heat, double b1, double b2, double feedTemperature, double returnTemperature) {
            return Math.Round((HydralicCalcConstants.CoolantFlowConstant * heat * b1 * b2) / 
                (HydralicCalcConstants.C * (feedTemperature - returnTemperature)), 1);
        }

        public double CalcCoolantFlow(double heatPortion, double feedTemperature, double returnTemperature) {
            // Uses the same formula with both coefficients set to 1.
            return CalcCoolantFlow(heatPortion, 1, 1, feedTemperature, returnTemperature);
        }

        public double CalcResistivityOfFriction(double coolantFlow, IDbPipe pipe, double feedTemperature) {
            // A missing pipe, or a pipe without a pressure-loss model, yields 0 instead of
            // throwing.
            if (pipe?.PipePreassureLoss == null) 
                return 0;
            return pipe.PipePreassureLoss.GetPreassureLossForFriction(pipe, coolantFlow, feedTemperature);
        }

        public double CalcCoolantVelocity(double coolantFlow, IDbPipe pipe, double feedTemperature) {
            if (pipe?.PipePreassureLoss == null) 
                return 0;
            return pipe.PipePreassureLoss.GetVelocity(pipe, coolantFlow, feedTemperature);
        }

        public double CalcPressureLossToLocalResistance(double coolantVelocity, double coefficientsOfLocalResistanceSum) {
            // Δp = v²·ζ/2·970, rounded to 0.01; for example, v = 0.5 and ζ = 2 give 0.25·2/2·970 =
            // 242.5.
            return Math.Round((coolantVelocity * coolantVelocity * coefficientsOfLocalResistanceSum) / 2 * HydralicCalcConstants.WaterDensity, 2);
        }
        #endregion
    }
}
