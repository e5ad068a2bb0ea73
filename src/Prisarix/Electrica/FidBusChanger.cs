/*
 * Builds switch sections and rebinds a fider bus to a different database bus. SwitchCreator adds
 * one numbered section per key, each holding a cable outlet, and saves the switch.
 * ElFiderBusChanger records the bus's current fiders by phase count when it is constructed.
 * IsSuitable accepts a database bus only if it has at least as many fiders of each phase count as
 * that record. Change rebuilds the fider list by reusing the recorded objects in order, creating
 * new fiders when they run out. It then rebinds the bus to the new database id and reloads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.ESN.Modul;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;
using ElsEnums = Prisarix.ObjectLib.ESN.Db.ElsEnums;

// ReSharper disable once CheckNamespace
namespace Prisarix.Electrica {

    [Component]
    internal sealed class SwitchCreator : ISwitchCreator {
        /// <summary>
        /// Anything other than an ElSwitch is ignored. A switch with KeyCount 3 gets sections 1, 2
        /// and 3.
        /// </summary>
        public void Create(IAcadObject obj) {
            var mca = obj as ElSwitch;
            if(mca == null)
                return;
            for(var i = 0; i < mca.Db.KeyCount; i++)
                AddSection(mca, i + 1);
            mca.Save();
        }

        public void AddSection(ElSwitch elSwitch, int i) {
            var section = elSwitch.Net.ObjectFactory.CreateDo<ElSwitchSection>(elSwitch.AcId.paperId);
            section.TitleName = String.Format(ElsLocalizationDictionary.ElSwitchNameTemplate.GetLocalizedString(), i);
            section.SectionIndex = i;
            elSwitch.AddChild(section);
            // Each section gets one cable outlet as its child.
            var scsCableOut = elSwitch.Net.ObjectFactory.CreateDo(typeof(ScsCableOut), elSwitch.AcId.paperId) as ScsCableOut;
            section.AddChild(scsCableOut);
        }
    }

    internal class ElFiderBusChanger : ElBusChanger<IFiderBus> {
        private readonly IDbElFiderCraetor _dbElFiderCraetor;

        /// <summary>
        /// Fider objects on the bus as recorded at construction; lists named 3P hold phase count
        /// _2, which CopyContent treats as three-phase.
        /// </summary>
        private readonly List<CaeFider> _3PFiders = new();

        private readonly List<CaeFider> _1PFiders = new();

        private readonly List<DbElFiderKitItem> _3PDbFiders = new();

        private readonly List<DbElFiderKitItem> _1PDbFiders = new();

        /// <summary>
        /// The snapshot is taken once here; later changes to the bus are not reflected in
        /// IsSuitable or Change.
        /// </summary>
        public ElFiderBusChanger(IFiderBus obj) : base(obj) {
            _dbElFiderCraetor = CwPlatform.ResolveNotNull<IDbElFiderCraetor>();
            FillLineBusFiders(obj);
        }

        private static void ClearFidersAndBlocks(IAcadObject obj) {
            // Keeps every content item except fiders and blocks, then rebuilds the list from them
            // and raises a structure change.
            var dels = obj.ContentList.Where(cont => cont is not ElFider && cont is not ElBlock).ToList();
            obj.ContentList.Clear();
            foreach(var del in dels)
                obj.ContentList.Add(del);
            obj.OnObjectStructChanged();
        }

        private void ChangeBusStructure(object dbObj) {
            IFiderDbBus newBus;
            // A board with DBusBoard structure keeps its current fiders; only the id is switched
            // and the bus reloaded. Other objects that are not fider database buses change
            // nothing.
            if(dbObj is DbElBoard { StructureType: ElsEnums.BoardStructureType.DBusBoard } dbElBoard)
                newBus = dbElBoard;
            else {
                if(dbObj is not IFiderDbBus fiderDbBus)
                    return;
                newBus = fiderDbBus;
                ChangeStructure(fiderDbBus);
            }
            // After the structure is rebuilt, the bus is renumbered, pointed at the new id, loaded
            // and saved.
            Instance.RenumberShellGroups();
            Instance.DbId = newBus.DbId;
            Instance.Load();
            Instance.Save();
        }

        private void ChangeStructure(IFiderDbBus dbBus) {
            // Fiders nested in blocks were collected recursively, so reused ones are re-added
            // directly to the bus and the blocks are dropped.
            ClearFidersAndBlocks(Instance);
            var aph3Ind = 0;
            var aph1Ind = 0;
            try {
                Instance.BeginUpdateChildren();
                foreach(var fid in dbBus.FiderList) {
                    // Example: with 2 recorded three-phase fiders and a database bus listing 3,
                    // the first two objects are refilled in order and a third is created new.
                    if(fid.PoleCount == DbFider.PhaseCountEnum._1) {
                        if(aph1Ind >= _1PFiders.Count)
                            _dbElFiderCraetor.CreateNewFider(fid, Instance);
                        else {
                            var dstFid = _1PFiders[aph1Ind];
                            _dbElFiderCraetor.CopyContent(dstFid as ElFider, fid);
                            Instance.AddChild(dstFid);
                        }
                        aph1Ind++;
                    }
                    if(fid.PoleCount == DbFider.PhaseCountEnum._2) {
                        if(aph3Ind >= _3PFiders.Count)
                            _dbElFiderCraetor.CreateNewFider(fid, Instance);
                        else {
                            var dstFid = _3PFiders[aph3Ind];
                            _dbElFiderCraetor.CopyContent(dstFid as ElFider, fid);
                            Instance.AddChild(dstFid);
                        }
                        aph3Ind++;
                    }
                }
            } finally {
                Instance.EndUpdateChildren();
            }
        }

        private void FillLineBusFiders(IFiderBus bus) {
            _1PFiders.Clear();
            _3PFiders.Clear();
            FillLineBusFidersRec(bus);
        }

        /// <summary>
        /// Blocks are searched recursively; the block itself is not a fider, so the cast skips it
        /// afterwards.
        /// </summary>
        private void FillLineBusFidersRec(IFiderBus bus) {
            foreach(var cont in bus.ContentList) {
                if(cont is ElBlock block)
                    FillLineBusFidersRec(block);
                var contFider = cont as ElFider;
                if(contFider == null)
                    continue;
                if(contFider.PhaseCount == DbFider.PhaseCountEnum._1)
                    _1PFiders.Add(contFider);
                if(contFider.PhaseCount == DbFider.PhaseCountEnum._2)
                    _3PFiders.Add(contFider);
            }
        }

        private void FillLineBusDbFiders(IEnumerable<DbElFiderKitItem> fiderList, bool isOutOnly) {
            _1PDbFiders.Clear();
            _3PDbFiders.Clear();
            // With isOutOnly set, only output fiders are counted; IsSuitable passes false, so
            // every fider counts.
            foreach(var fid in fiderList.Where(fidIter => !isOutOnly || fidIter.FiderType == DbFider.FiderTypeEnum.OUTPUT_FIDER)) {
                if(fid.PoleCount == DbFider.PhaseCountEnum._1)
                    _1PDbFiders.Add(fid);
                if(fid.PoleCount == DbFider.PhaseCountEnum._2)
                    _3PDbFiders.Add(fid);
            }
        }

        /// <summary>
        /// Example: a bus with 2 three-phase and 1 single-phase fider fits a database bus with 3
        /// and 1, but not one with 1 and 5.
        /// </summary>
        public override bool IsSuitable(object dbObject) {
            if(dbObject is not IFiderDbBus fiderBus)
                return false;
            FillLineBusDbFiders(fiderBus.FiderList, false);
            if(_3PFiders.Count > _3PDbFiders.Count)
                return false;
            return _1PFiders.Count <= _1PDbFiders.Count;
        }

        public override void Change(object dbObject) {
            ChangeBusStructure(dbObject);
        }
    }
}
