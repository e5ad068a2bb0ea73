/*
 * Models a consumer section placed under another object. It links upward through a fider slave, a
 * section slave and a cable slave, and downward through a cable out. Its main job is to build and
 * cache the list of threads the section needs. It picks a source id from the linked switch
 * section, fider or cable master, adds a phase thread and an N thread, then merges in the threads
 * of every consumer fed from its cable out. The cached list stays until ClearPhaseThreads resets
 * it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.CabelSupply;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
#endregion

namespace Prisarix.Electrica
{
    [UgoType((int)ElDevices.ConsumerSection, Text = WireCommonLocalizationDictionary.CONSUMER_SECTION,
        Version = CaeConsumerSection.Version)]
    public sealed class CaeConsumerSection : AcadData, IFiderObject, ISectionObject, IWireThreadObject, IPortSlaveOwner, ICableSupplyObject
    {
        public const int Version = 3;

        public CaeConsumerSection(IAcadNet net)
            : base(net)
        {
        }

        /// <summary>
        /// Cached result of RequiredPhaseThreads; null means not built yet or cleared. It is set
        /// only on the full path, so the early empty returns are recomputed on every read.
        /// </summary>
        private List<ElPhaseThread> PhaseThreads { get; set; }

        void IWireThreadObject.ClearPhaseThreads()
        {
            PhaseThreads = null;
        }

        private int AdditionalPhaseThreads()
        {
            return 0;
        }

        List<ElPhaseThread> IWireThreadObject.RequiredPhaseThreads
        {
            get
            {
                if (PhaseThreads != null)
                {
                    return PhaseThreads;
                }

                var requiredThreads = new ElPhaseThreadColl();
                // Source id precedence: the switch section master when one is linked, otherwise
                // the fider. A cable master overrides the fider choice only when no switch section
                // is linked.
                GlobalId sourceId = new GlobalId();
                var switchSec = GetSwitchSec();
                if (switchSec != null)
                {
                    sourceId = switchSec.AcId;
                }

                var fider = GetFider();
                // With no linked fider there is no phase to use, so an empty list is returned and
                // nothing is cached.
                if (fider == null)
                {
                    return requiredThreads.PhaseThreads;
                }

                var fiderId = fider.AcId;
                if (sourceId.IsNull)
                {
                    sourceId = fider.AcId;
                }

                // Reached when no switch section supplied an id and the fider's own id is null.
                if (sourceId.IsNull)
                {
                    return requiredThreads.PhaseThreads;
                }

                var curCabelSlave = GetChild<ScsCableSlave>();
                var masterEarthId = new GlobalId();
                // When this section's cable slave is attached to a master, the master's id is
                // passed as the second id of every thread built here, and the master's parent
                // replaces fiderId.
                if (curCabelSlave?.Master != null)
                {
                    if (switchSec == null)
                    {
                        sourceId = curCabelSlave.Master.ParentObject.AcId;
                    }

                    masterEarthId = curCabelSlave.Master.AcId;
                    fiderId = curCabelSlave.Master.ParentObject.AcId;
                }

                // A three-phase fider yields a single P thread rather than A, B and C; for example
                // ABC gives one P thread, while a B fider gives one B thread.
                if (fider.PhaseVal == ElPhaseEnum.ABC)
                {
                    requiredThreads.AppendThread(new ElPhaseThread(sourceId, masterEarthId, ThreadTypeConverter.GetThreadType(ElPhaseEnum.P)));
                }
                else
                {
                    requiredThreads.AppendThread(new ElPhaseThread(sourceId, masterEarthId, ThreadTypeConverter.GetThreadType(fider.PhaseVal)));
                    // Extra threads of the same phase are numbered from 1; AdditionalPhaseThreads
                    // returns 0, so none are added.
                    for (int i = 0; i < AdditionalPhaseThreads(); i++)
                    {
                        requiredThreads.AppendThread(new ElPhaseThread(sourceId, masterEarthId, ThreadTypeConverter.GetThreadType(fider.PhaseVal), i + 1));
                    }
                }

                // Appends one N thread whose first id is fiderId and second id is masterEarthId,
                // following AddEarthThread's parameter order.
                AddEarthThread(requiredThreads, fiderId, masterEarthId);

                // Threads needed by consumers fed through this section's cable out are merged in
                // after this section's own threads.
                var cabelOut = GetChild<ScsCableOut>();
                if (cabelOut != null)
                {
                    AddPhaseThreadsFromCabelSlaves(cabelOut, requiredThreads, masterEarthId, sourceId, fiderId);
                }

                PhaseThreads = requiredThreads.PhaseThreads;
                return PhaseThreads;
            }
        }

        /// <summary>
        /// Appends one thread per earth label; the list holds only N, so exactly one thread is
        /// added, built from the two ids in the order received.
        /// </summary>
        private void AddEarthThread(ElPhaseThreadColl reqThreads, GlobalId masterEarthId, GlobalId cabelId)
        {
            var requiredEarthThreads = new List<ThreadLabel>();
            requiredEarthThreads.Add(ThreadLabel.N);
            foreach (var threadLabel in requiredEarthThreads)
            {
                reqThreads.AppendThread(new ElPhaseThread(masterEarthId, cabelId, threadLabel));
            }
        }

        private bool HasWorkN()
        {
            return true;
        }

        private void AddPhaseThreadsFromCabelSlaves(ScsCableOut cableOut, ElPhaseThreadColl phaseThreads, GlobalId cabelId,
            GlobalId masterId, GlobalId masterEathId)
        {
            if (cableOut.SlaveList.Count == 0)
            {
                return;
            }

            // Each entry is resolved from its referenced cable slave to that slave's owner;
            // entries whose owner does not supply threads are skipped.
            foreach (var slave in cableOut.SlaveList)
            {
                IWireThreadObject wireSlaveObj = ((IPortSlave)(slave.RefObject as ScsCableSlave))?.SlaveOwner as IWireThreadObject;
                if (wireSlaveObj == null)
                {
                    continue;
                }

                // Reading RequiredPhaseThreads here recurses into the downstream object's own
                // thread list.
                foreach (var inPhaseThread in wireSlaveObj.RequiredPhaseThreads)
                {
                    // Threads are copied rather than edited, so the downstream object's list keeps
                    // its own ids.
                    var tmpThread = new ElPhaseThread(inPhaseThread.SourceId, inPhaseThread.CabelId, inPhaseThread.Phase, inPhaseThread.ThreadId);
                    // Threads sourced at this section are re-pointed upward: PE, N and PEN go to
                    // the last id argument (fiderId at the call) and all other phases go to
                    // masterId (sourceId at the call).
                    if (inPhaseThread.SourceId == AcId)
                    {
                        switch (inPhaseThread.Phase.Id)
                        {
                            case PhaseId.PE:
                            case PhaseId.N:
                            case PhaseId.PEN:
                                tmpThread.SourceId = masterEathId;
                                break;
                            default:
                                tmpThread.SourceId = masterId;
                                break;
                        }
                    }

                    // Every copied thread takes the cabelId argument, which at the call is
                    // masterEarthId.
                    tmpThread.CabelId = cabelId;
                    phaseThreads.AppendThread(tmpThread);
                }
            }
        }

        /// <summary>
        /// Returns the switch section linked through this section's section slave, or null when the
        /// slave is missing, unlinked or linked to another type.
        /// </summary>
        public ElSwitchSection GetSwitchSec()
        {
            var curSwitchSlave = GetChild<ElSectionSlave>();
            return curSwitchSlave?.Master as ElSwitchSection;
        }

        /// <summary>
        /// Returns the fider linked through the fider slave; the master must be a CaeFider,
        /// otherwise the result is null.
        /// </summary>
        [CanBeNull]
        public ICaeFider GetFider()
        {
            var curFiderSlave = GetChild<ElFiderSlave>();
            return curFiderSlave?.Master as CaeFider;
        }

        /// <summary>
        /// The parent's title, a colon, then this section's title.
        /// </summary>
        string IPortSlaveOwner.PortSlaveTitle => $"{ParentObject.TitleName} : {TitleName}";

        /// <summary>
        /// Takes the database name from the parent's RefToDb, or an empty string when that is null;
        /// the parent must implement IRefToDb for the cast.
        /// </summary>
        string IPortSlaveOwner.DbName => ((IRefToDb)ParentObject).RefToDb != null ? ((IRefToDb)ParentObject).RefToDb.DbName : string.Empty;

        Enum IPortSlaveOwner.Image => ParentObject.Image;

        /// <summary>
        /// The section reports a single cable out, a single cable slave and train-master status,
        /// with no conditions attached.
        /// </summary>
        bool ICableSupplyObject.IsSingleOut => true;

        bool ICableSupplyObject.IsSingleSlave => true;

        [NotNull]
        List<ScsCableOut> ICableSupplyObject.CabelOuts => GetChildren<ScsCableOut>();

        [NotNull]
        List<ScsCableSlave> ICableSupplyObject.CabelSlaves => GetChildren<ScsCableSlave>();

        bool ICableSupplyObject.IsTrainMaster => true;

        /// <summary>
        /// Whatever cable id is passed, the section itself is returned as the device.
        /// </summary>
        IAcadObject ICableSupplyObject.GetCabelInDevice(GlobalId cabelId)
        {
            return this;
        }

        public override Enum Image => Images.CONS_SE;
    }
}
