/*
 * Supplies the phase choices for a value list. Under ApplicationTypeEnum.Electrica it offers ABC,
 * A, B and C in that order, and under any other application type it offers only P.
 */
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using System.Collections.Generic;
using Prisarix.Electrica;

namespace Prisarix.ObjectLib.WireCommon.Design;

public class PhaseValValuesConverter : ValueListConverter<object, ElPhaseEnum>
{
    protected override List<ElPhaseEnum> GetValues(object objects)
    {
        var results = new List<ElPhaseEnum>();
        if (ApplicationInformation.ApplicationType == ApplicationTypeEnum.Electrica)
        {
            results.Add(ElPhaseEnum.ABC);
            results.Add(ElPhaseEnum.A);
            results.Add(ElPhaseEnum.B);
            results.Add(ElPhaseEnum.C);

            return results;
        }
        else 
        {
            results.Add(ElPhaseEnum.P);
            return results;
        }
        
    }
}
