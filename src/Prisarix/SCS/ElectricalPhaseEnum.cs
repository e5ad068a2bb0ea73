/*
 * Phase conductor labels: A, B, C, plus N, PE, PEN and P.
 */
namespace Prisarix.SCS;

public enum ElectricalPhaseEnum
{
    A,
    B,
    C,
    N,
    PE,
    PEN,
    P
}
