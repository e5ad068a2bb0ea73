/*
 * Merges a run of calculation traces into one reported segment. Values that describe the pipe or
 * the flow are taken from the first trace, while length, local resistance coefficients and
 * pressure losses are summed over all traces and rounded to two decimals.
 */
namespace Prisarix.Heating.Nets.Calc {
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using WS.DbObjects;

   internal sealed class HeatingCalcSegment : IHeatingSegment, IHeatingCalcTrace {
      public HeatingCalcSegment(List<IHeatingCalcTrace> traces, int segmentId) {
         Section = segmentId;
         var trace = traces.FirstOrDefault();
         // With an empty list only Section is set; every other value stays 0 and Pipe stays null.
         if (trace == null) return;
         Heat = trace.Heat;
         Length = traces.Sum(trace => trace.Length);
         Diameter = trace.Diameter;
         CoolantFlow = trace.CoolantFlow;
         ResistivityOfFriction = Math.Round(trace.ResistivityOfFriction,2);
         CoolantVelocity = trace.CoolantVelocity;
         CoefficientsOfLocalResistanceSum = Math.Round(traces.Sum(trace => trace.CoefficientsOfLocalResistanceSum),2);
         PressureLossToLocalResistance = Math.Round(traces.Sum(trace => trace.PressureLossToLocalResistance),2);
         PressureLossToFriction = Math.Round(traces.Sum(trace => trace.PressureLossToFriction),2);
         // Sums the already rounded parts, so 10.004 and 5.004 give 10.0 + 5.0 = 15.0.
         PressureLossSum = Math.Round(PressureLossToFriction + PressureLossToLocalResistance,2);
         Pipe = trace.Pipe;
      }

      public int Section { get; set; }
      public double Heat { get; set; }
      public double Length { get; }
      public double Diameter { get; }

      public double Volume {
         get {
            // With a pipe the inner radius is used, half the outer diameter minus the wall;
            // otherwise half the nominal diameter.
            var radius = Pipe == null ? Diameter/2 : Pipe.OutDiameter/2 - Pipe.WallThickness;
            // For Length 2 and radius 10 this gives 2*1000*π*100*1e-6 ≈ 0.628.
            return Length*1000*Math.PI*radius*radius*1e-6;
         }
      }

      public double CoolantFlow { get; set; }
      public double ResistivityOfFriction { get; }
      public double CoolantVelocity { get; }
      public double CoefficientsOfLocalResistanceSum { get; set; }
      public double PressureLossToLocalResistance { get; }
      public double PressureLossToFriction { get; }
      public double PressureLossSum { get; }
      public IDbPipe Pipe { get; }
   }
}
