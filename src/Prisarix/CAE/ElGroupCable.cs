/*
 * Represents one cable run on a trace segment of a group network and derives the values shown in
 * its property grid: length with safety factor, additional length and rounding, the selected
 * database wire, voltage drop and marking. Lengths come from the trace segment and from the static
 * CableInfoService, which must be assigned before any length or coefficient property is read.
 * Selection-type, wire-reset and spec edits are handed to the group network. Selection-type and
 * marking edits are saved on the real trace. A small cache class keeps a list of distinct cable
 * ids under one object id.
 */
using Prisarix.Utils;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Data;
using System;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.WireCommon.Db;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.NetTools.GroupNet;
using Prisarix.ObjectLib.WireCommon.CaeFider.NetTools.GroupNet.PropertyReadOnly;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE
{
    public sealed class ElGroupCable: ElGroupNetItem, ILabeledObject, IElGroupCable,BrineRiaDoMarkingProvider
    {
        private readonly ElGroupNet _groupNet;
        private double _roundDelta;
        private CableSelectionType _selectionType;
        /// <summary>
        /// -1 marks the cached length as not yet computed (see CableLengthWithoutRound).
        /// </summary>
        private double _cableLength=-1;
        /// <summary>
        /// Shared by all instances and read by the length and coefficient properties without a null
        /// check.
        /// </summary>
        public static IElCableAddLengthService CableInfoService;

        /// <summary>
        /// Falls back to a default id when the group net or its group is missing, as after the
        /// parameterless constructor.
        /// </summary>
        public GlobalId FiderId => _groupNet?.Group?.AcId ?? new GlobalId();

        public override string Text
        {
            get
            {
                // Example: with CableNumber 2, database name N and no marking, the name part is
                // 2xN. A non-empty Marking switches to the format that also shows the marking.
                string len = DoubleParser.ToString(Math.Round(CableLength, 2), null);

                string cableName = WireCable?.DbName ?? "-";

                if (CableNumber > 1)
                {
                    cableName = $"{CableNumber}x{cableName}";
                }

                if (!string.IsNullOrEmpty(Marking))
                {
                    return string.Format(LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.FirTrace), len, Marking, cableName);
                }

                return string.Format(LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.Trace), len, cableName);
            }
        }

        public ElCabelRecord Cabel { get; set; }

        /// <summary>
        /// Leaves the group net null, so every call routed through it below does nothing and
        /// SelectCustomWire returns null.
        /// </summary>
        public ElGroupCable()
        {
        }

        public ElGroupCable(ElGroupNet grNet)
        {
            _groupNet = grNet;
        }

        public ITraceSegment TraceSegment
        {
            // Null when ItemObject is not a trace segment, while several members below dereference
            // it without a check.
            get { return ItemObject as ITraceSegment; }
        }

        /// <summary>
        /// Построение свойств потоков для выбора кабеля
        /// </summary>
        public ScsCableThreadData BuildThreadData()
        {
            // One phase per phase thread, in thread order. ElCableSummary compares this data to
            // decide which threaded entry a cable joins.
            return new ScsCableThreadData(Cabel.PhaseThreads.Select(thread => thread.Phase).ToList());
        }

        [PropertyOrder(100), Reflection.Property(Text = WireCommonLocalizationDictionary.WirLen, ReadOnly = true, Category = WireCommonLocalizationDictionary.Visible)]
        public double Length
        {
            // Example: a segment length of 12345 gives 12.35.
            get { return Math.Round(TraceSegment.Length / 1000, 2); }
        }

        [PropertyOrder(101), Reflection.Property(Text = WireCommonLocalizationDictionary.AddLen, ReadOnly = true, Category = WireCommonLocalizationDictionary.Visible)]
        public double AddCabelLength
        {
            get
            {
                // Only leaf object segments get the additional length, and every other segment
                // adds 0.
                if (!TraceSegment.IsLeafObjectSegment)
                {
                    return 0;
                }
                return CableInfoService.GetAddLength(TraceSegment.RealTrace);
            }
        }

        [PropertyOrder(102), Reflection.Property(Text = WireCommonLocalizationDictionary.SafeFactor, ReadOnly = true, Category = WireCommonLocalizationDictionary.Visible)]
        public double CableSafeCoef => CableInfoService.GetCableSafeCoef();

        [PropertyOrder(102), Reflection.Property(Text = WireCommonLocalizationDictionary.CabelRoundCoef, ReadOnly = true, Category = WireCommonLocalizationDictionary.Visible)]
        public double CableRoundCoef => CableInfoService.GetPowerCableRoundCoef(_groupNet);

        [PropertyOrder(103), Reflection.Property(Text = WireCommonLocalizationDictionary.WireAllLenRound, ReadOnly = true, Category = WireCommonLocalizationDictionary.Visible)]
        public double CableLengthProp => Math.Round(CableLength, 2);

        [PropertyOrder(104), Reflection.Property(Text = WireCommonLocalizationDictionary.TraceName, ReadOnly = true, Category = WireCommonLocalizationDictionary.Visible)]
        public string TraceName
        {
            get
            {
                if (TraceSegment.RealTrace is not ScsTrace trace)
                {
                    return "-";
                }

                return trace.TraceName;
            }
        }

        [PropertyOrder(105), Reflection.Property(Text = WireCommonLocalizationDictionary.Current, ReadOnly = true, Category = WireCommonLocalizationDictionary.Visible)]
        public string IcalcPrp
        {
            get { return DoubleParser.ToString(Math.Round(Icalc, 2), null) + " A"; }
        }

        public double DeltaU
        {
            get { return dUthis; }
        }

        [PropertyOrder(106), Reflection.Property(Text = WireCommonLocalizationDictionary.DerivU, ReadOnly = true, Category = WireCommonLocalizationDictionary.Visible)]
        public string DeltaUPrp
        {
            get { return DoubleParser.ToString(Math.Round(DeltaU, 3), null) + " %"; }
        }

        [PropertyOrder(107), Reflection.Property(Text = "Sin", ReadOnly = true, Category = WireCommonLocalizationDictionary.Visible)]
        public string SinPrp
        {
            get { return DoubleParser.ToString(Math.Round(SinPhi, 2), null); }
        }

        [PropertyOrder(108), Reflection.Property(Text = "Cos", ReadOnly = true, Category = WireCommonLocalizationDictionary.Visible)]
        public string CosPrp
        {
            get { return DoubleParser.ToString(Math.Round(CosPhi, 2), null); }
        }

        public double CableLengthWithoutRound
        {
            get
            {
                // Computed on first read and then reused. Example: segment length 10000, safety
                // factor 5 and additional length 2 give 10 * 1.05 + 2 = 12.5.
                if (_cableLength < 0)
                {
                    _cableLength = TraceSegment.Length / 1000;
                    _cableLength = (_cableLength * (1 + CableSafeCoef / 100) + AddCabelLength);
                }

                return _cableLength;
            }
        }

       

        public double CableLength
        {
            get
            { 
                // RoundDelta stays 0 until CalculateRoundDelta sets it, so until then this equals
                // the unrounded length.
                return CableLengthWithoutRound + RoundDelta;
            }
        }

        double RoundForCoef(double value, double coef)
        {
            // Values stay as they are when there is no rounding coefficient or when the value
            // equals the additional length alone.
            if (coef.CompareTo(0.0) == 0 || value.CompareTo(AddCabelLength) == 0)
            {
                return value;
            }

            // Rounds up to the next multiple: 12.5 with coefficient 5 gives ceiling(2.5) * 5 = 15.
            return Math.Ceiling(value / coef) * coef;
        }

        internal void CalculateRoundDelta(double prevLength)
        {
            // The delta comes from the length the caller passes in, not from this cable's own
            // length. For example, 12.5 with coefficient 5 gives 15 - 12.5 = 2.5.
            RoundDelta = RoundForCoef(prevLength, CableRoundCoef) - prevLength;
        }

        public double RoundDelta
        {
            get { return _roundDelta; }
            set
            {
                // Negative deltas are ignored and the previous delta is kept.
                if (value >= 0)
                {
                    _roundDelta = value;
                }
            }
        }

        /// <summary>
        /// Defaults to one cable when no database reference is set.
        /// </summary>
        public int CabelNumber => CableRef?.CabelNumber ?? 1;

        /// <summary>
        /// Количество параллельных потоков расчетное
        /// </summary>
        public int ParallelCableNumber => WireDuplicateModeTool.GetParallelThreadCount(Cabel.PhaseThreads.Count, WireCable, CableNumber);

        /// <summary>
        /// Null both when no reference is set and when the referenced database object is not an
        /// ElWire.
        /// </summary>
        public ElWire WireCable => CableRef?.DbWire as ElWire;

        public ScsDbCableRef CableRef { get; set; }

        [PropertyOrder(200), Reflection.Property(Text = PlatformLocalizationDictionary.DesignationProperty, Category = WireCommonLocalizationDictionary.Cable, ReadOnly = true)]
        public string WireMark => WireCable == null ? LocalizationManager.Localize(PlatformLocalizationDictionary.NotDefined) : WireCable.WireMarkSafe.MarkName;

        [PropertyOrder(201), Reflection.Property(Text = WireCommonLocalizationDictionary.CabelName, Category = WireCommonLocalizationDictionary.Cable, ReadOnly = true)]
        public string ConductsDesignation => WireCable == null ? LocalizationManager.Localize(PlatformLocalizationDictionary.NotDefined) : WireCable.ConductsDesignation;

        [PropertyOrder(202), Reflection.Property(Text = WireCommonLocalizationDictionary.ClientCableCount, Category = WireCommonLocalizationDictionary.Cable, ReadOnly = true)]
        public int CableNumber => CabelNumber;

        [PropertyOrder(203), Reflection.Property(Text = WireCommonLocalizationDictionary.CableThreadsData, ReadOnly = true, Category = WireCommonLocalizationDictionary.Cable)]
        public string CableThreadsData => new ScsCableThreadData(Cabel.Phases).ToString();

        [PropertyOrder(204), Reflection.Property(Text = WireCommonLocalizationDictionary.CableSelectionType, Category = WireCommonLocalizationDictionary.Cable)]
        public CableSelectionType SelectionType
        {
            get => _selectionType;
            set
            {
                // Assigning the current value again does nothing, so the trace is not written
                // again.
                if (_selectionType == value)
                {
                    return;
                }

                _selectionType = value;
                if (_selectionType == CableSelectionType.MANUAL)
                {
                    // Switching to manual records a user cable for this feeder and cable id on the
                    // real trace, saves the trace and rebuilds the group's cable table. Leaving
                    // manual removes that record the same way. When the real trace is not a wire
                    // trace segment, only the field changes.
                    if (TraceSegment.RealTrace is IScsWireTraceSegment scsSegment)
                    {
                        scsSegment.AppendUserCable(ApplicationTypeEnum.Txl, CableTypeEnum.POWER, FiderId, Cabel.CabelId);
                        TraceSegment.RealTrace.SaveMe();
                        _groupNet?.BuildCableTable();
                    }
                }
                else
                {
                    if (TraceSegment.RealTrace is IScsWireTraceSegment scsSegment)
                    {
                        scsSegment.RemoveUserCable(ApplicationTypeEnum.Txl, CableTypeEnum.POWER, FiderId, Cabel.CabelId);
                        TraceSegment.RealTrace.SaveMe();
                        _groupNet?.BuildCableTable();
                    }
                }
            }
        }

        [PropertyOrder(205), Reflection.Property(Text = WireCommonLocalizationDictionary.Cable, Category = WireCommonLocalizationDictionary.Cable, EditorType = typeof(SelectObjectEditor<CustomWireGroupSelector>), HasResetMenuItem = true)]
        public ElWire CustomWire
        {
            get => WireCable;
            set
            {
                // Only a reset to null is handled here. A wire is chosen through the editor, which
                // reaches SelectCustomWire via CustomWireGroupSelector.
                if (value == null)
                {
                    _groupNet?.ResetRecord(this);
                }
            }
        }

        [PropertyOrder(207), Reflection.Property(Text = PlatformLocalizationDictionary.WeightProperty, Category = WireCommonLocalizationDictionary.Cable)]
        public bool IsSpec
        {
            // Treated as specified when no database reference exists.
            get => CableRef?.IsSpec ?? true;
            set => _groupNet?.SetCableIsSpec(this, value);
        }

        public ElWire SelectCustomWire()
        {
            return _groupNet?.EditRecord(this);
        }

        public void SetSelectionType(CableSelectionType selType)
        {
            // Sets only the field, without the trace update and table rebuild that the
            // SelectionType setter performs.
            _selectionType = selType;
        }

        public double CableR { get; set; }

        public double CableX { get; set; }

        public double WorkDeltaU { get; set; }

        public bool IsOnePhaseLoad { get; set; }

        public void CalcThisDeltaU()
        {
            // Uses the rounded total length and a single cable.
            CalcThisDeltaU(CableLength, 1);
        }

        public void CalcThisDeltaU(double lenInM, int cableCount)
        {
            // Example: IcalcNormal 10, CableR 0.5, CosPhiNormal 0.8, CableX 0.1 and SinPhiNormal
            // 0.6 make the bracket 0.46. With 100 m, one cable and WorkDeltaU 230, the result is
            // 10 * 0.46 * 2 * 100 / 2300 = 0.4, and parallel cables divide it by cableCount.
            if (IsOnePhaseLoad)
            {
                dUthis = IcalcNormal * (CableR * CosPhiNormal + CableX * SinPhiNormal) * 2 * lenInM / cableCount / (WorkDeltaU * 10);

                return;
            }

            // Three-phase uses sqrt(3) in place of 2: the same inputs with WorkDeltaU 400 give 10
            // * 0.46 * 100 * 1.732 / 4000 ≈ 0.199. A WorkDeltaU or cableCount of zero makes the
            // double division yield infinity or NaN rather than throw.
            dUthis = IcalcNormal * (CableR * CosPhiNormal + CableX * SinPhiNormal) * lenInM * Math.Sqrt(3) / cableCount / (WorkDeltaU * 10);

        }

        public override string ToString()
        {
            return Text;
        }

        public ScsSegmentCable SegmentCable { get; set; }

        public string Comment { get; set; }
        [Reflection.Property(Text = PlatformLocalizationDictionary.AutomaticMarking, Category = PlatformLocalizationDictionary.Marking)]

        public bool IsDoMarking
        {
            // Defaults to true when no segment cable is attached.
            get => SegmentCable?.IsDoMarking ?? true;
            set
            {
                if (SegmentCable!=null)
                {
                    SegmentCable.IsDoMarking = value;
                }
                // The trace is saved even when there is no segment cable and the value was not
                // stored.
                TraceSegment.RealTrace?.SaveMe();
            }

        }
        [Reflection.Property(Text = PlatformLocalizationDictionary.Marking, Category = PlatformLocalizationDictionary.Marking)]
        [DynamicPropertyReadOnly(typeof(PropertyReadOnly.IsDoAutomaticMarking))]

        public string Marking
        {
            get=>SegmentCable?.Marking??string.Empty;
            set
            {
                if (SegmentCable != null)
                {
                    SegmentCable.Marking = value;
                }
                TraceSegment.RealTrace?.SaveMe();
                // Text picks its format from Marking, so a change here also changes the displayed
                // text.
                OnPropertyChanged(nameof(Marking));
            }
        }
    }

        internal class ElSupplyCableCashe
    {
        public GlobalId AcId { get; set; }

        public List<GlobalId> CableIds { get; } = new List<GlobalId>();

        /// <summary>
        /// A linear Contains check keeps the ids unique, so a repeated id is dropped.
        /// </summary>
        public void AppendCable(GlobalId id)
        {
            if (CableIds.Contains(id))
            {
                return;
            }

            CableIds.Add(id);
        }
    }
}
