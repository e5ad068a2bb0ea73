/*
 * Holds one schematic wire: the chain of connection items it runs through, the elements it leaves
 * and reaches, and the cable and routing text used in reports and labels. DoMarking fills the
 * descriptive fields from the first node's group cable and the two end elements, and feeds
 * WireNodes to the private trace namer that backs length, trace, voltage drop and current. Until
 * DoMarking runs those fields keep their defaults.
 */
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using Prisarix.Electrica;
using Prisarix.Et;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN
{
    /// <summary>
    /// Провод
    /// </summary>
    public sealed class SchemaWire : ISchemaWire, ISchemaNetWireValues, ILabeledObject
    {
        /// <summary>
        /// Fed only by DoMarking; every trace-based property reads from it.
        /// </summary>
        private readonly ElTraceNamer _elTraceNamer = new();
        private SchemaElement _prevElement;

        /// <summary>
        /// Items the wire passes through, in order; the builder appends one for each cable item it
        /// follows.
        /// </summary>
        public List<IEtConnNetItem> WireNodes { get; } = new();

        /// <summary>
        /// Фидер элемента схемы
        /// </summary>
        public ElFider WireFider { get; set; } = null;

        public string CableMark { get; set; } = string.Empty;
        public string WhereFromObject { get; set; } = string.Empty;
        public string WhereFromRoom { get; set; } = string.Empty;
        public string WhereToObject { get; set; } = string.Empty;
        public string WhereToRoom { get; set; } = string.Empty;
        public string WireThreadCount { get; set; } = string.Empty;
        public string WireSection { get; set; } = string.Empty;
        public string FactoryMark { get; set; } = string.Empty;
        public string Voltage { get; set; } = string.Empty;
        /// <summary>
        /// DoMarking copies the group cable's count here, or resets it to 1 when the group cable
        /// has no wire.
        /// </summary>
        public int CabelNumber { get; set; } = 1;
        public SchemaElement PrevElement
        {
            get => _prevElement;
            // Keeps the element's Wires list in step: the wire leaves the old element's list and
            // joins the new one at most once, so assigning null just detaches it.
            set
            {
                if (_prevElement is not null && _prevElement.Wires.Contains(this))
                {
                    _prevElement.Wires.Remove(this);
                }

                _prevElement = value;
                if (_prevElement is not null && !_prevElement.Wires.Contains(this)) _prevElement.Wires.Add(this);
            }
        }

        public SchemaElement StartElement { get; set; }
        public SchemaElement EndElement { get; set; }
        /// <summary>
        /// Rounded to three decimals, e.g. 12.34567 becomes 12.346.
        /// </summary>
        public double WireLength => System.Math.Round(_elTraceNamer.Length, 3);

        public ElWire CabelWire { get; private set; }

        public bool IsDoMarking { get; set; } = true;

        #region ISchemaWire Members

        public bool IsTraceWire => _elTraceNamer.IsTraceSegments;

        /// <summary>
        /// The cable id is ignored; every id gets the same sequence name.
        /// </summary>
        public string GetTraceSequenceName(int cableId) => _elTraceNamer.TraceSegmentsName;

        public string GetTraceCanalsName(int cableId) => _elTraceNamer.GetTraceCanalsName(cableId);

        public string TraceCanalsLength => _elTraceNamer.TraceCanalsLength;

        public string GetTraceCanalSizes(int cableId) => _elTraceNamer.GetTraceCanalsSizes(cableId);

        public double DeltaU => System.Math.Round(_elTraceNamer.DeltaU, 2);
        public double ICalc => System.Math.Round(_elTraceNamer.ICalc, 2);
        #endregion

        #region ISchemaNetWireValues Members

        /// <summary>
        /// Both PrevElement and EndElement are read, so both must be set; room text stays empty
        /// unless the element's room is a RoomContour.
        /// </summary>
        public void DoMarking(int segmentNumber, ScsCanalTypeFlaggedEnum showCableSupports)
        {
            МarkSegmentNumber = segmentNumber.ToString();
            WhereFromObject = PrevElement.PositionMark;
            WhereFromRoom = PrevElement.ElementRoom is RoomContour fromRoom ? fromRoom.CircleText : string.Empty;
            WhereToObject = EndElement.PositionMark;
            WhereToRoom = EndElement.ElementRoom is RoomContour toRoom ? toRoom.CircleText : string.Empty;
            if (WireNodes.Count > 0)
            {
                // CabelWire is cleared only when there are nodes, so with empty WireNodes it keeps
                // its earlier value.
                CabelWire = null;
                var gc = WireNodes[0] as ElGroupCable;
                if (gc.WireCable != null)
                {
                    CabelWire = gc.WireCable;
                    CabelNumber = gc.CabelNumber;
                    ParallelCableNumber = gc.ParallelCableNumber;

                    FactoryMark = CabelWire.WireMarkSafe.MarkName;
                    // With PEN conductors both kinds combine: L section 2.5 with 3 conductors and
                    // PEN section 1.5 with 1 give section 2.5/1.5 and count 4, as DoubleParser
                    // formats them.
                    if (CabelWire.ConductorsNumberPEN == 0)
                    {
                        WireSection = DoubleParser.ToString(CabelWire.SectionalAreaL);
                        WireThreadCount = CabelWire.ConductorsNumberL.ToString();
                    }
                    else
                    {
                        WireSection = DoubleParser.ToString(CabelWire.SectionalAreaL) + "/" + DoubleParser.ToString(CabelWire.SectionalAreaPEN);
                        WireThreadCount = (CabelWire.ConductorsNumberL + CabelWire.ConductorsNumberPEN).ToString();
                    }

                    Voltage = DoubleParser.ToString(CabelWire.WireMarkSafe.Voltage);
                }
                else
                {
                    // Without a cable, every text field shows a dash.
                    FactoryMark = "-";
                    WireSection = "-";
                    WireThreadCount = "-";
                    Voltage = "-";
                    CabelNumber = 1;
                }
            }

            // Runs whether or not a cable was found, so trace values are refreshed on every call.
            _elTraceNamer.ProcessGroupCables(WireNodes, showCableSupports);
        }
        #endregion

        public string Mark => CabelWire?.WireMark != null ? CabelWire.WireMark.MarkName : string.Empty;

        public string CableName
        {
            get
            {
                if (CabelWire == null) return string.Empty;
                // Example: CabelNumber 2 and DbName X give "2xX"; a single cable gets no prefix.
                string prefix = CabelNumber > 1 ? CabelNumber + "x" : string.Empty;
                return prefix + CabelWire.DbName;
            }
        }

        private int ParallelCableNumber { get; set; }
        /// <summary>
        /// Long load current times the parallel count, e.g. 25 and 2 give "50"; ParallelCableNumber
        /// is 0 until DoMarking copies it from a cable.
        /// </summary>
        public string CableIlong => CabelWire == null ? string.Empty : (CabelWire.LongLoadCurrent * ParallelCableNumber).ToString();
        public string ThreadSection => WireSection;
        /// <summary>
        /// The setter discards values; the label always reads CableMark, which Marking writes.
        /// </summary>
        public string Label { get => CableMark; set { } }
        /// <summary>
        /// Example: after DoMarking without a cable, Mark is empty and the other parts are dashes,
        /// giving "--x-".
        /// </summary>
        public string MarkThread => Mark + '-' + WireThreadCount + 'x' + ThreadSection;
        public string CableThreads => CabelWire != null ? CabelWire.ConductsDesignation : string.Empty;
        public string CableCount => CabelNumber.ToString();
        [Markable(WireCommonLocalizationDictionary.ReportRunnings_33)]
        public string MarkFrom => PrevElement.PositionMark;
        [Markable(WireCommonLocalizationDictionary.ReportRunnings_32)]
        public string MarkTo => EndElement.PositionMark;
        [Markable(WireCommonLocalizationDictionary.ReportRunnings_21)]
        public string SupplyObject => EndElement.SupplyObject;
        [Markable(WireCommonLocalizationDictionary.ReportRunnings_23)]
        public int TeNumber { get; set; }
        [Markable(WireCommonLocalizationDictionary.ReportRunnings_24)]
        public string МarkSegmentNumber { get; set; }
        [Markable(ElsLocalizationDictionary.AcNews_10134)]
        public string MarkFiderNumber { get => WireFider == null ? string.Empty : WireFider.GroupNumber; set { } }

        [Markable(WireCommonLocalizationDictionary.ReportRunnings_145)]
        public string MarkFider { get => WireFider == null ? string.Empty : WireFider.Label; set { } }

        [Markable(WireCommonLocalizationDictionary.ReportRunnings_31)]
        public string MarkBoardPosition
        {
            get
            {
                if (WireFider?.RepBoard != null) return WireFider.RepBoard.Label;
                return string.Empty;
            }
        }
        #region ILabeledObject Members

        /// <summary>
        /// The builder copies a labelled item's marking here when it creates the wire.
        /// </summary>
        public string Marking { get => CableMark; set => CableMark = value; }
        string ILabeledObject.Comment { get; set; }
        #endregion
    }
}
