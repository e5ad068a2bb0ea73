/*
 * Supplies cable add lengths and coefficients: two lengths taken per object and four coefficients,
 * one of which depends on a group net.
 */
namespace Prisarix.CAE;

using Prisarix.Acad;

public interface IElCableAddLengthService
{
    double GetAddLength(Prisarix.Acad.IAcadObject obj);

    double GetDefaultAddLength(IAcadObject RealTrace);

    double GetCableSafeCoef();

    double GetCableSafeCoefToSpec();

    double GetPowerCableRoundCoef(ElGroupNet groupNet);

    double GetControlCableRoundCoef();
}
