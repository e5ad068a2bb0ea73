/*
 * Contract for a fider that joins fider, supply, power-calculation and drawing roles. It has a
 * settable distribution type, filling and current-release scale choice, plus the safe automat.
 * Read-only flags tell which switching or protective device it is. The flags are separate
 * booleans, so nothing here stops several of them being true at once.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.Electrica;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.ESN.Equipment.Fiders
{
    public interface IElFider : ICaeFider, IElSupplyObject, IPowerCalcObject, IAcadObject, IAcadMasterSlaveObject, IFiderTypeProvider
    {
        BoardDistributionType BoardDistributionType { get; set; }

        IElAutomat SafeAutomat { get; }

        bool IsUzo { get; }
        
        bool IsStarter { get; }

        bool IsSafeAutomat { get; }
        
        ElFiderFillingEnum FiderFilling { get; set; }
        
        ElCurrentChoiseEnum HasCurrentReleaseScale { get; set; }
        
        bool IsReleaseBreaker { get; }
        
        bool IsKnifeSwitch { get; }
        
        bool IsUzdp { get; }
        
        bool IsSafeFuse { get; }
        
        bool IsFrequenceTransformer { get; }
    }
}
