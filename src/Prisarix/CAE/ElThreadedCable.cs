/*
 * Represents one laid cable run of a thread layout within a cable summary, for the cable grid and
 * the specification report. Length and current come from its ElGroupCable segments. The chosen
 * wire and parallel count live in the ScsDbCableRef it holds. Changes go through the summary's
 * CabelOut, which is saved and then asked for a fresh ref. In IsCableRef mode, which the
 * parameterless constructor sets, the specification length and database id come from stored fields
 * instead of from the segments.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.NetTools.GroupNet;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Extensions;
using Guard;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Math = System.Math;
using CwCaeProjectLocalization = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary;
using CwPlatformLocalization = Prisarix.PlatformLocalizationDictionary;
using CwDataBaseLocalization = Prisarix.Data.Localization.DataBaseLocalizationDictionary;

namespace Prisarix.CAE
{
    [SpecTable(Text = CwWireCommon.ThreadedCable, Category = CwWireCommon.CableMounting)]
    public sealed class ElThreadedCable : RefToDbObject, IDbSpecificationObject, IRecordColor
    {
        /// <summary>
        /// Source of the parallel count and the wire; assigning it through CableRef gives the
        /// segments the same ref.
        /// </summary>
        private ScsDbCableRef _cableRef;

        public ElWire UserSpecWire { get; set; }
        public double UserSpcecWireLen { get; set; }

        public List<ElGroupCable> Segments { get; } = new List<ElGroupCable>();

        protected override IDbObject EmptyDbRef() => ElWire.EmptyObjRef;

        [SpecField(Text = CwPlatformLocalization.Name)]
        public ElWire Db => DbRef as ElWire;

        protected override int GetDbId() => DbId;

        /// <summary>
        /// Read only in IsCableRef mode, where the spec count is 1 and the database id is -1 until
        /// they are set.
        /// </summary>
        private double _specCount = 1;
        private int _dbId = -1;
        public CwColor _recordColor = CwColors.Blue;

        /// <summary>
        /// Standalone instance in IsCableRef mode, with its own empty thread data and summary.
        /// </summary>
        public ElThreadedCable()
        {
            IsCableRef = true;

            ThreadData = new ScsCableThreadData();
            ParentSummary = new ElCableSummary();
            
         
        }

        /// <summary>
        /// Both arguments must be non-null; in this mode values come from the segments and the
        /// wire.
        /// </summary>
        public ElThreadedCable(ElCableSummary summary, ScsCableThreadData cableThreadData)
        {
            ThrowIf.Argument.IsNull(cableThreadData, "cableThreadData");
            ThrowIf.Argument.IsNull(summary, "summary");

            ParentSummary = summary;
            IsCableRef = false;
            ThreadData = cableThreadData;
        }

        public bool IsCableRef { get; set; }

        public ScsCableThreadData ThreadData { get; }

        [ColumnInfo(Name = "Имя кабеля", Text = CwWireCommon.CableName, ReadOnly = true, ColumnNumber = 1, Width = 40)]
        public string CableName => WireCable == null ? string.Empty : WireCable.DbName;

        [ColumnInfo(Name = "Число", Text = CwWireCommon.NumberColumnCaption, ReadOnly = false, ColumnNumber = 2,
            Width = 12)]
        public int CabelNumber
        {
            // Without a ref the count reads as 1, and setting it does nothing.
            get => _cableRef?.CabelNumber ?? 1;
            set
            {
                if (_cableRef == null)
                {
                    return;
                }

                _cableRef.CabelNumber = value;
                // Каждый раз после измнения параллельности кабелей необходимо выполнить корректировку данных на совместимость. Обязательно после измнения CabelNumber.
                ParentSummary.CabelOut.SaveMe();
            }
        }
        
        public int ParallelCableNumber
        {
            get
            {
                // Throws when no wire is set; otherwise the parallel count comes from the thread
                // count, the wire and CabelNumber.
                Guard.ThrowIf.Variable.IsNull(WireCable, nameof(WireCable));
                return WireDuplicateModeTool.GetParallelThreadCount(ThreadData.Threads.Count, WireCable, CabelNumber);
            }
        }

        [SpecField(Text = CwWireCommon.ThreadLayout)]
        [ColumnInfo(Name = "Раскладка", Text = CwWireCommon.ThreadLayoutColumnCaption,  ReadOnly = true, ColumnNumber = 3, Width = 12)]
        public string ThreadInfoName => ThreadData.ToString();

        public double CableLength
        {
            get
            {
                double len = 0;
                // Sum of the segment lengths, which is 0 when there are no segments.
                foreach (var seg in Segments)
                {
                    len += seg.CableLength;
                }
                return len;
            }
        }

        [ColumnInfo(Name = "Длина (м)", Text = CwWireCommon.LengthColumnCaption,  ReadOnly = true, ColumnNumber = 4, Width = 12)]
        public string LengthInMeters => DoubleParser.ToString(Math.Round(CableLength, 2), null);


        [ColumnInfo(Name = "Iд.д (А)", Text = CwWireCommon.LongLoadCurrentColumnCaption,
            ColumnNumber = 5, Width = 12, ReadOnly = true, Application = new[] { ApplicationTypeEnum.Electrica })]
        public string LongCurrentPrp => WireCable == null ? "-" : DoubleParser.ToString(Math.Round(LongLoadCurrent, 2), null);
        
        /// <summary>Возвращает кратность числа жил в кабеле к раскладке (для фильтрации раскладок, дающих кратность не целое представление: 2.5)</summary>
        private int GetInputToCableLayoutCoresRatio()
        {
            // For example, a 4-core wire, 2 cables and 3 threads give 8 / 3 = 2.67, which
            // truncates to 2.
            return Convert.ToInt32(Math.Truncate((WireCable.ConductorsNumberL + WireCable.ConductorsNumberPEN) * CabelNumber / (double)ThreadData.Threads.Count));
        }

        public double LongLoadCurrent
        {
            get
            {
                if (WireCable == null)
                {
                    return 0.0;
                }
                // Parallel count times the wire's long load current, or 0 without a wire.
                return ParallelCableNumber*WireCable.LongLoadCurrent;
            }
        }

        /// <summary>
        /// Filled by ElGroupCableTable.FillCabelCurrents from the segment currents.
        /// </summary>
        public double CalcCurrent { get; set; }

        [ColumnInfo(Name = "Расч. ток (А)", Text = CwWireCommon.CalculatedCurrentColumnCaption, ReadOnly = true,  ColumnNumber = 6, Width = 12)]
        public string CalcCurrentPrp => DoubleParser.ToString(Math.Round(CalcCurrent, 2), null);

        public double Qk { get; set; }

        [ColumnInfo(Name = "Тнагр.кз", Text = CwWireCommon.CurrentCorkingTimeColumnCaption,  ReadOnly = true, ColumnNumber = 7, Width = 12, Application = new[] { ApplicationTypeEnum.Electrica })]
        public string QkPrp => DoubleParser.ToString(Math.Round(Qk, 0), null);

        public ElWire WireCable
        {
            // Null when there is no ref or when its DbWire is not an ElWire.
            get => CableRef?.DbWire as ElWire;
        }

        public ScsDbCableRef CableRef
        {
            get => _cableRef;
            set
            {
                _cableRef = value;
                // Segments present when the ref is assigned share it, but segments added to
                // Segments later do not receive it.
                foreach (var seg in Segments)
                {
                    seg.CableRef = value;
                }
            }
        }

        public ElCableSummary ParentSummary { get; }

        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(
            IMarkersFiltersInfo specFiltersInfo) =>
            new List<IDbSpecificationObject>();

        [SpecField(Text = CwWireCommon.LengthColumnCaption)]
        public double SpecCount
        {
            get
            {
                // Precedence: a user spec wire gives its own length, IsCableRef mode gives the
                // stored count, and otherwise length times parallel count applies, so 12.5 m × 2
                // gives 25.
                if (UserSpecWire != null)
                {
                    return UserSpcecWireLen;
                }
                if (IsCableRef)
                {
                    return _specCount;
                }
                return CableLength * CabelNumber;
            }
            // The stored value is read only in the IsCableRef branch.
            set { _specCount = value; }
        }

        public bool IsSpec
        {
            // Always reports true, and assignments are ignored.
            get => true;
            set { }
        }

        public int DbId
        {
            get
            {
                // Same precedence as SpecCount, ending in 0 when no wire is set.
                if (UserSpecWire != null)
                {
                    return UserSpecWire.DbId;
                }
                if (IsCableRef)
                {
                    return _dbId;
                }
                if (WireCable == null)
                {
                    return 0;
                }
                return WireCable.DbId;
            }

            set { _dbId = value; }
        }

        public GlobalId SegId { get; set; }

        public CwColor RecordColor
        {
            get => _recordColor;
            set => _recordColor = value;
        }

        [SpecField(Text = CwCaeProjectLocalization.CableLengthMultiplyer)]
        public double SafeCoef
        {
            get
            {
                var cableSafeCoefToSpec = ElGroupCable.CableInfoService.GetCableSafeCoefToSpec();
                // A negative setting means no margin; otherwise the setting is a percentage, so 10
                // gives 1.1.
                if (cableSafeCoefToSpec < 0)
                    cableSafeCoefToSpec = 1;
                else
                    cableSafeCoefToSpec = 1 + cableSafeCoefToSpec / 100;
                return cableSafeCoefToSpec;
            }
        }
        
         /// <summary>
         /// Static, so one unit choice applies to every instance.
         /// </summary>
         public static CableMeasureUnit MeasureUnit { get; set; }

        [SpecField(Text = CwWireCommon.CableLengthOrCoils)]
        public double SpecCountByUserSelect
        {
            get
            {
                
                switch (MeasureUnit)
                {
                    case CableMeasureUnit.METRE:
                        return SpecCount;
                    case CableMeasureUnit.COIL:
                        if (Db.CountPerBox <= 0)
                            return SpecCount;
                        // In coils the length rounds up to whole boxes, so 130 with 50 per box
                        // gives 150. A non-positive box size keeps the length as it is, and any
                        // other unit throws.
                        return Math.Ceiling(SpecCount/Db.CountPerBox)*Db.CountPerBox;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        [SpecField(Text = CwWireCommon.CableLengthMeasure)]
        public string SpecCountMeasure => CwDataBaseLocalization.М.GetLocalizedString();
        
        public void ResetWire()
        {
            // Clears the wire by storing id 0 and a null wire.
            SetWireInternal(null, 0);
        }

        public void SetWire(ElWire wire)
        {
            // Во время импорта элементов групп Db == null.
            if (wire == null)
            {
                return;
            }
            SetWireInternal(wire, wire.DbId);
        }
        
        /// <summary>
        /// Records the flag for this thread layout and segment, saves, and re-fetches the ref, then
        /// copies onto the new ref the wire object the old ref held. Nothing happens without a
        /// CabelOut, and errors are logged rather than rethrown.
        /// </summary>
        public void SetIsSpec(bool isSpec)
        {
            try
            {
                if (ParentSummary.CabelOut != null)
                {
                    ParentSummary.CabelOut.SetCableIsSpec(ThreadData, SegId, isSpec);
                    ParentSummary.CabelOut.SaveMe();
                    var tempWire = CableRef?.DbWire;
                    CableRef = ParentSummary.CabelOut.GetCableRef(ThreadData, SegId);
                    if (CableRef != null)
                    {
                        CableRef.DbWire = tempWire;
                    }
                }
            }
            catch (Exception ex)
            {
                // The log text notes when CableRef is null.
                var s = string.Empty;
                if (CableRef == null)
                {
                    s += "threadedCable.CableRef;";
                }
                ExceptionLogger.Log(ex, "Null:" + s);
            }
        }

        /// <summary>
        /// Stores the database id, saves, then re-fetches the ref and attaches the wire object to
        /// it, so that CabelNumber and WireCable read from the new ref.
        /// </summary>
        private void SetWireInternal(ElWire wire, int dbId)
        {
            try
            {
                if (ParentSummary.CabelOut != null)
                {
                    ParentSummary.CabelOut.SetCableId(ThreadData, SegId, dbId);
                    ParentSummary.CabelOut.SaveMe();
                    CableRef = ParentSummary.CabelOut.GetCableRef(ThreadData, SegId);
                    if (CableRef != null)
                    {
                        CableRef.DbWire = wire;
                    }
                }
            }
            catch (Exception ex)
            {
                var s = string.Empty;
                if (CableRef == null)
                {
                    s += "threadedCable.CableRef;";
                }
                ExceptionLogger.Log(ex, "Null:" + s);
            }
        }
        
        public Predicate<ElWire> IsWireSuitablePredicate()
        {
            // The counts are fixed when the predicate is built, so later changes to CabelNumber do
            // not affect it. The per-cable need is the thread count divided by CabelNumber and
            // rounded up, so 5 threads over 2 cables need 3 cores. With fewer threads than cables
            // the need is -1, which accepts any wire with a non-negative core count.
            var threadCountDuplicateMode = ThreadData.Threads.Count; //Число жил провода в группе
            int threadCountSingleMode;
            if (CabelNumber == 1)
            {
                threadCountSingleMode = threadCountDuplicateMode;
            }
            else
            {
                var ratio = threadCountDuplicateMode / (double)CabelNumber;
                threadCountSingleMode = ratio < 1 ? -1 : (int)Math.Ceiling(ratio);
            }
            // A wire passes if it covers the per-cable need or, failing that, all threads on its
            // own; with 5 threads and 2 cables, a 2-core wire fails both checks.
            return (wire) =>
            {
                var wireCount = wire.ConductorsNumberL + wire.ConductorsNumberPEN; //Число жил провода из справочника
                //Провода с жилами >= числа жил в проводе из группы
                if (wireCount >= threadCountSingleMode)
                               {
                                   return true;
                               }
                //Провода с умноженнымм числом жил >= числа жил в проводе из группы
                               return wireCount >= threadCountDuplicateMode;
                           };
        }

        
    }
}
