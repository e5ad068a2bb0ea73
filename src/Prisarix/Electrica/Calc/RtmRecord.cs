/*
 * One row of an equipment load table: nominal power, use factor, power factor and derived design
 * values. SetFromData fills the per-consumer fields for a single unit, while Nef, Kp, Pp, Qp, Sp
 * and Ip stay for other code to set.
 */
using System;
using Prisarix.Electrica;

namespace Prisarix.Electrica.Calc
{
    class RtmRecord : IRtmRecord
    {
        public string Name { get; set; }

        public int Count { get; set; }

        public double Qnom { get; set; }

        public double Ps { get; set; }

        public double Pinstn { get; set; }

        public double Pn { get; set; }

        public double Ki { get; set; }

        public double CosPhi { get; set; }

        /// <summary>
        /// Derived from CosPhi, with 0 for non-positive values. Example: cos 0.8 gives sqrt(0.36) /
        /// 0.8 = 0.75.
        /// </summary>
        public double TgPhi
        {
            get { return CosPhi <= 0 ? 0 : Math.Sqrt(1 - CosPhi * CosPhi) / CosPhi; }
        }

        public double KiPn { get; set; }

        public double KiPnTg { get; set; }

        public double NPs2 { get; set; }

        public double Nef { get; set; }

        public double Kp { get; set; }

        public double Pp { get; set; }

        public double Qp { get; set; }

        public double Sp { get; set; }

        public double Ip { get; set; }

        public ElPhaseEnum? Phase { get; set; }

        /// <summary>
        /// Treats the consumer as one unit of its nominal power. data.TechEquip must not be null,
        /// since Name is built from it.
        /// </summary>
        internal void SetFromData(ElConsumerData data)
        {
            Count = 1;
            Ps = data.Pnom;
            Pn = data.Pnom;
            Ki = data.Ki;
            CosPhi = data.CosPhi;
            // CosPhi must be assigned before this step because KiPnTg reads TgPhi. Example: Pn=10,
            // Ki=0.5, cos 0.8 gives KiPn=5, KiPnTg=3.75 and NPs2=100.
            KiPn = Ki * Pn;
            KiPnTg = KiPn * TgPhi;
            NPs2 = Count * Ps * Ps;
            Name = data.TechEquip.NameTe + ": " + data.TechEquip.Label;
            Phase = data.Phase;
        }
    }
}
