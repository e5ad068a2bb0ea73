/*
 * Exposes three named failure definition ids, each an IFailureDefinitionId read through a getter.
 */
namespace Prisarix.RBim.RPlatform.General {
    public interface IBuiltInFailures {
        IFailureDefinitionId InaccurateCurveBasedFamily {
            get;
        }

        IFailureDefinitionId InaccurateReferencePlane {
            get;
        }

        IFailureDefinitionId DuplicateInstances {
            get;
        }
    }
}
