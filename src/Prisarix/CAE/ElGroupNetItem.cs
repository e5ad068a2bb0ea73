/*
 * Base node of an electrical group tree. It holds consumer lists, load currents, cos phi,
 * short-circuit results and voltage-drop values that calculations fill in.
 */
using System;
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.SCS;
using Prisarix.Et;
using Math=System.Math;

namespace Prisarix.CAE
{
    public class ElGroupNetItem : EtConnNetItem
    {
        public double IcalcNormal { get; set; }
        public double Icalc { get; set; }

        public void ClearConsumers()
        {
            // UntracedConsumers is left untouched.
            DirectConsumers.Clear();
            SupplyConsumers.Clear();
        }

        public List<IConsumerData> DirectConsumers { get; } = new();
        public List<EtConnNetItem> UntracedConsumers { get; } = new();
        public List<IElSupplyObject> SupplyConsumers { get; } = new();

        public virtual void AddOwnConsumers(CaeFider fider)
        {
        }
        
        public double CosPhiNormal { get; set; } = 1;

        public double CosPhi { get; set; } = 1;

          /// <summary>
          /// Sine is derived from cosine, so 0.8 gives 0.6 and the default cosine of 1 gives 0.
          /// </summary>
          public double SinPhiNormal => Math.Sqrt(1.0 - CosPhiNormal*CosPhiNormal);
        public double SinPhi => Math.Sqrt(1.0 - CosPhi*CosPhi);

        public bool IsNetResistance { get; set; } = true;

        /// <summary>
        /// CalcData is created once per node, while the three minimum short-circuit results are
        /// assigned from outside.
        /// </summary>
        public ScsElKzResult CalcData { get; } = new();
        
        /// <summary>
        /// Both resistances throw unless a subclass overrides them.
        /// </summary>
        public virtual double ActiveResistance => throw new Exception("Not implemented");

        public virtual double ReactiveResistance => throw new Exception("Not implemented");
        
        public ScsElKzResult Min1KzData { get; set; }
        public ScsElKzResult Min2KzData { get; set; }
        public ScsElKzResult Min3KzData { get; set; }

        public ElWire InWire { get; set; }
        
        public double dUthis { get; set; }
        public double dUup { get; set; }
        public double dUdown { get; set; }
    }
}
