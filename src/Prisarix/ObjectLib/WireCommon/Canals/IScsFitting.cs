/*
 * Exposes one read-write ScsFittingTypeEnum property, so code can read or change a fitting's type.
 */
namespace Prisarix.ObjectLib.WireCommon.Canals {
    using Prisarix.Acad;
    using Prisarix.SCS;
    using Prisarix.Kit.Reflection;
    using Prisarix.CAE;
    using Prisarix.Acad.Ifaces;
    using Prisarix.ObjectLib.WireCommon.Db.Localization;

    public interface IScsFitting {
    
        ScsFittingTypeEnum FittingType {get;set;}
    }
}
