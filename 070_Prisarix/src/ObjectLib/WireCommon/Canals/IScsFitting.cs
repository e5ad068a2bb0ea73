namespace Prisarix.ObjectLib.WireCommon.Canals {
    using Prisarix.Acad;
    using Prisarix.Acad.Cad.Model.AcadObjects;
    using Prisarix.SCS;
    using Prisarix.Kit.Reflection;
    using Prisarix.CAE.Model.Markable;
    using Prisarix.Platform.Csv.Settings;
    using Prisarix.CAE;
    using Prisarix.Acad.Ifaces;
    using Prisarix.Studio.Kit;
    using Prisarix.ETM.Common;
    using Prisarix.CAE.Module.BuildingModel.Ifaces;
    using Prisarix.ObjectLib.WireCommon.Db.Localization;

    /// <summary>
    /// Any SCS block that carries a fitting type.
    /// </summary>
    public interface IScsFitting {
    
        /// <summary>
        /// Settable, so a fitting's type may change after it is placed.
        /// </summary>
        ScsFittingTypeEnum FittingType {get;set;}
    }
}
