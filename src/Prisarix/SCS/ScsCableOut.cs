/*
 * Models a cable output line that keeps, per thread and segment, which database cable is laid and
 * whether it goes into the specification. GetCableRef finds or creates the ScsDbCableRef for a
 * thread and segment, and SetCableId and SetCableIsSpec write through it, so DbCableList grows on
 * first access. As an IPort the object is the master: AddSlave links cable supply objects through
 * slave entries, Remove unlinks them, and GetHighlightInfo colours this output, its own slaves and
 * the slaves of sibling outputs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.WireCommon.GUI;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    [UgoType(2041, Text = "ElCaseCabelOut", Version =5)]
    public sealed class ScsCableOut: AcadData, IStructureCompose, Et.IEtPropertyObjectWrp, IPort, IScsCableOut
    {        
        public const int Version = 5;

        public ScsCableOut(IAcadNet net)
            :base(net)
        {
            // A new output starts as master with a fixed localized title, renaming of content off,
            // an empty cable list and an empty calculation result.
            TitleName = WireCommonLocalizationDictionary.TheOutputLine.GetLocalizedString();
            IsRenamingContent = false;
            IsMaster = true;
            DbCableList = new List<ScsDbCableRef>();
            CalcResult = new ScsPwCalcResult();
        }

        protected override string ContentNameDefault => WireCommonLocalizationDictionary.TheOutputLine.GetLocalizedString();

        /// <summary>
        /// In the structure tree the output can be removed but cannot receive children or be moved
        /// up or down.
        /// </summary>
        bool IStructureCompose.IsCanAddToObj => false;

        bool IStructureCompose.IsCanRemoveObj => true;

        bool IStructureCompose.IsCanUpObj => false;

        bool IStructureCompose.IsCanDownObj => false;

        public override Enum Image
        {
            get
            {
                // An output under a feeder that reports itself as an input feeder gets the
                // incoming-line image; any other parent gives the outgoing one.
                if (ParentObject is CaeFider fider && fider.IsInputFider())
                {                    
                    return ObjectLib.WireCommon.Db.Images.ImgCabelOutIn;
                }

                return ObjectLib.WireCommon.Db.Images.ImgCabelOut;
            }
        }

        /// <summary>
        /// Список связок кабеля
        /// </summary>
        [UgoProperty(ItemType = typeof(ScsDbCableRef), PrpType= PropertyType.List)]
        public List<ScsDbCableRef> DbCableList { get; private set; }

        /// <summary>
        /// Задаем для ветки с заданными трассами id в базе да участка
        /// </summary>
        /// <param name="threadData"></param>
        /// <param name="segId"></param>
        /// <param name="cabelDbId"></param>
        public void SetCableId(ScsCableThreadData threadData, GlobalId segId, int cabelDbId)
        {                        
            // A matching reference is created if none exists, so setting an id leaves an entry in
            // DbCableList.
            ScsDbCableRef cableRef = GetCableRef(threadData,segId);
            cableRef.CabelDbId = cabelDbId;
        }

        /// <summary>
        /// Задаем признак включения в спецификацию указанного участка
        /// </summary>
        /// <param name="threadData"></param>
        /// <param name="segId"></param>
        /// <param name="isSpec"></param>
        public void SetCableIsSpec(ScsCableThreadData threadData, GlobalId segId, bool isSpec)
        {
            ScsDbCableRef cableRef = GetCableRef(threadData, segId);
            cableRef.IsSpec = isSpec;
        }

        /// <summary>
        /// Получить ссылку на указанный участок
        /// </summary>
        /// <param name="threadData"></param>
        /// <param name="segId"></param>
        /// <returns></returns>
        public ScsDbCableRef GetCableRef(ScsCableThreadData threadData, GlobalId segId)
        {
            // The first entry with matching thread data and an equal segment id is returned at
            // once; failing that, the last matching entry whose segment id and the requested one
            // are both null is used. For example, with entries for segment A and a null segment on
            // one thread, asking for A returns A's entry, and asking for an unlisted non-null B
            // appends a new entry.
            ScsDbCableRef findRef = null;
            foreach (ScsDbCableRef dbCable in DbCableList)
            {
                if(!threadData.Equals(dbCable.ThreadData, true)) continue;
                if(segId == dbCable.SegIdRef.AcId)
                {
                    return dbCable;
                }
                if (segId.IsNull & dbCable.SegIdRef.AcId.IsNull)
                {
                    findRef = dbCable;
                }
            }

            if(findRef != null)
            {
                return findRef;
            }
            List<int> dataThreads = threadData.ThreadIds;
            // The new entry takes the requested thread ids and segment id and is appended, so the
            // next call with the same arguments finds it instead of adding another.
            var newDbCable = new ScsDbCableRef(Net)
            {
                ThreadData = dataThreads,
                SegIdRef = { AcId = segId },
            }; 
            DbCableList.Add(newDbCable);

            return newDbCable;
        }

        /// <summary>
        /// Результат расчета на кабеле
        /// </summary>
        [UgoProperty]
        [Property(Text= CaeProjectLocalizationDictionary.Calculate, Category=CaeProjectLocalizationDictionary.Calculate)]
        public ScsPwCalcResult CalcResult { get; set; }

        #region IEtPropertyObjectWrp members

        object Et.IEtPropertyObjectWrp.PropertyWrapper
        {
            get
            {
                // Properties are edited on the parent when the output has one, otherwise on the
                // output itself.
                if (ParentObject != null) return ParentObject;
                return this;
            }
        }
        #endregion


        #region Implementation of IPort

        List<IPortSlave> IPort.Slaves => SlaveList.Select(refObj => refObj.RefObject).OfType<IPortSlave>().ToList();
        string IPort.GetPortName()
        {
            return TitleName;
        }

        void IPort.AddSlave(List<IAcadMasterSlaveObject> slaveList)
        {

            // Items that are not cable supply objects are skipped. A single-slave object links its
            // ScsCableSlave child; otherwise zero cable slaves adds nothing, one is linked
            // directly, and several make the user pick one in a dialog, where no selection adds
            // nothing.
            foreach (var cableObject in slaveList.OfType<ICableSupplyObject>())
            {
                if (cableObject.IsSingleSlave)
                {
                    var cableSlave = ((IAcadObject)cableObject).GetChild<ScsCableSlave>();
                    base.AddSlave(cableSlave);
                    continue;
                }

                var cabelSlaves = cableObject.CabelSlaves;
                if (cabelSlaves.Count == 0) continue;
                if (cabelSlaves.Count == 1)
                {
                    base.AddSlave(cabelSlaves[0]);
                    continue;
                }
                //Если несколько свойств кабеля нужно выбрать одно для его коммутации
                using var selectForm = new SelectingCableSlaveForm();
                selectForm.SetData(cableObject);
                selectForm.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
                var cabelSlave = selectForm.SelectedCableSlave;
                if (cabelSlave != null)
                {
                    base.AddSlave(cabelSlave);
                }
            }
        }

        void IPort.Remove(List<IAcadMasterSlaveObject> objList)
        {
            foreach (var cableObject in objList)
            {
                // An object is unlinked only when it has exactly one ScsCableSlave child; zero or
                // several leave it untouched.
                var cableList = cableObject.GetChildren<ScsCableSlave>();
                if (cableList.Count != 1) continue;
                base.RemoveSlave(cableList[0]);
            }
        }

        ConnectHighlightInfo IPort.GetHighlightInfo()
        {
            var result = new ConnectHighlightInfo();

            // Yellow marks this output's owner, green the owners of its own slaves.
            result.YellowObjects.Add(MainAcadNodeOwner.AcId);
            foreach (var acadObject in SlaveList)
            {
                result.GreenObjects.Add(acadObject.RefObject.MainAcadNodeOwner.AcId);
            }

            // Siblings are the ScsCableOut children of the same parent; this output is among them
            // and is skipped so its slaves are not also added as yellow-green.
            var cabelOutList = ParentObject.GetChildren<ScsCableOut>();
            foreach (var cableOut in cabelOutList)
            {
                if (cableOut == this) continue;
                foreach (var acadObject in cableOut.SlaveList)
                {
                    result.YellowGreenObjects.Add(acadObject.RefObject.MainAcadNodeOwner.AcId);
                }
            }

            return result;
        }

        string IPort.OutLabel => TitleName;
        #endregion
    }
}
