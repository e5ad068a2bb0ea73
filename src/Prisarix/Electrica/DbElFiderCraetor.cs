/*
 * Builds ElFider objects under a drawing object from database fider kit records, recursing into
 * each record's nested fiders. InsertFiders batches a whole list inside one children update on the
 * parent. CreateNewFider makes each fider, attaches it to its parent, fills it and then descends
 * into its sub-fiders. CopyContent rebuilds the filling from the record's database children and
 * sets the phase. Initialize must run first, so that the injected creator produces ElFider
 * instances.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Toolware;
using Prisarix.Utils;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

// ReSharper disable once CheckNamespace
namespace Prisarix.Electrica {

    [Component]
    public sealed class DbElFiderCraetor : CwComponent, IDbElFiderCraetor {
        private readonly IFiderFillingService _fiderFillingService;
        private readonly ICaeUtilityService _caeUtilityService;
        private readonly IFiderCreator _fiderCreator;
        private readonly IDbDataToAcadDataDictionary _dbMappingDictionary;

        public DbElFiderCraetor(IFiderFillingService fiderFillingService, ICaeUtilityService caeUtilityService, IFiderCreator fiderCreator, IDbDataToAcadDataDictionary dbMappingDictionary) {
            _fiderFillingService = fiderFillingService;
            _caeUtilityService = caeUtilityService;
            _fiderCreator = fiderCreator;
            _dbMappingDictionary = dbMappingDictionary;
        }

        /// <summary>
        /// Makes the shared creator produce ElFider objects, which CreateNewFider then casts its
        /// result to.
        /// </summary>
        public override void Initialize() {
// ReSharper disable once SuspiciousTypeConversion.Global
            _fiderCreator.FiderType = typeof(ElFider);
        }

        [PublicAPI]
        public void InsertFiders([NotNull] IAcadObject parentObj, [CanBeNull] IEnumerable<DbElFiderKitItem> fiderList) {
            // A null parent or list inserts nothing and raises no error.
            if(fiderList == null || parentObj == null)
                return;
            // Begin and end wrap the loop so the parent takes all new children as one update, and
            // the finally closes it even if a fider fails part way.
            try {
                parentObj.BeginUpdateChildren();
                foreach(var fiderKit in fiderList)
                    CreateNewFider(fiderKit, parentObj);
            } finally {
                parentObj.EndUpdateChildren();
            }
        }

        [PublicAPI]
        public void CreateNewFider(DbElFiderKitItem origFider, IAcadObject parentObj) {
            // The new fider is placed in the parent's net and on the parent's paper.
            var importFider = _fiderCreator.CreateNewFider(parentObj.Net, parentObj.AcId.paperId) as ElFider;
            importFider.Name = origFider.Text;
            importFider.FiderType = origFider.FiderType;
            parentObj.AddChild(importFider);
            // The fider is attached to the parent before its content and sub-fiders are filled.
            CopyContent(importFider, origFider);
            try {
                importFider.BeginUpdateChildren();
                // Recursion builds the whole tree; each nested level gets its own update bracket
                // on the fider just made.
                foreach(var subFider in origFider.FiderList)
                    CreateNewFider(subFider, importFider);
            } finally {
                importFider.EndUpdateChildren();
            }
        }

        [PublicAPI]
        public void CopyContent(ElFider destFider, DbElFiderKitItem origFider) {
            CopyFiderFilling(destFider, origFider);
            // Pole count _1 maps to single phase and _2 to three phase (ABC); any other count
            // throws, so an unsupported record stops the copy after the filling is already
            // rebuilt.
            switch(origFider.PoleCount) {
            case DbFider.PhaseCountEnum._1:
                destFider.PhaseVal = ElPhaseEnum.OnePhase;
                break;

            case DbFider.PhaseCountEnum._2:
                destFider.PhaseVal = ElPhaseEnum.ABC;
                break;

            default:
                throw new ArgumentOutOfRangeException();
            }
        }

        private void CopyFiderFilling(ElFider destFider, DbElFiderKitItem origFider) {
            // Existing filling is removed first, so reusing a fider replaces its content rather
            // than merging into it.
            destFider.ClearFiderFilling();
            // A child is skipped when it has no database object, when its database object has no
            // mapped data type, or when the filling service returns no gadget.
            foreach(var dboGadget in origFider.GetChildren<DbObjectProvider>()) {
                if(dboGadget.DbObject == null)
                    continue;

                var type = _dbMappingDictionary.DataType(dboGadget.DbObject);
                if(type == null)
                    continue;

                var newFiderGadget = _fiderFillingService.AddFiderFilling(type, dboGadget.DbObject.DbId, destFider, false);
                if(newFiderGadget == null)
                    continue;
                newFiderGadget.CopyFromDb(dboGadget);

                // Utility units under the database child are added to the new gadget with their
                // spec count, in the destination fider's net.
                foreach(var item in dboGadget.Children) {
                    if(item is DbUtilityUnit utilUnit)
                        _caeUtilityService.AddUtilityUnit(newFiderGadget, utilUnit.UtilityObject, destFider.Net, utilUnit.SpecCount);
                }
            }
        }
    }
}
