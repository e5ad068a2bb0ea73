/*
 * Read-only row of an RTM power calculation: name and count, power values Qnom, Ps, Pinstn and Pn,
 * coefficients Ki and Kp, CosPhi and TgPhi, the derived KiPn, KiPnTg, NPs2 and Nef, and the
 * results Pp, Qp, Sp and Ip. Phase is nullable, so a row may carry no phase.
 */
using Prisarix.Electrica;

namespace Prisarix.Electrica
{
    public interface IRtmRecord
    {
        string Name { get; }
        int Count { get; }
        double Qnom { get; }
        double Ps { get; }
        double Pinstn { get; }
        double Pn { get; }
        double Ki { get; }
        double CosPhi { get; }
        double TgPhi { get; }
        double KiPn { get; }
        double KiPnTg { get; }
        double NPs2 { get; }
        double Nef { get; }
        double Kp { get; }
        double Pp { get; }
        double Qp { get; }
        double Sp { get; }
        double Ip { get; }
        ElPhaseEnum? Phase { get; }
    }
}
