/*
 * Wraps one or more threaded cables that share the same thread data and database id into a single
 * table row, and links them to the group nets that use the same layout. The row's columns are
 * described by ColumnInfo attributes. Name, number and layout are read from the first cable,
 * length is summed over all cables, and the currents and Qk are the maximum over all cables.
 * Assigning or clearing a wire is applied to every cable, and then each registered group net is
 * retraced through the canal wire tracer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio;
using static System.FormattableString;
using Prisarix.Utils;
using Math = System.Math;

namespace Prisarix.SCS
{
    public sealed class ElThreadedCablesGroup : IRecordColor
    {
        private readonly ICanalWireTracer _canalWireTracer;
        /// <summary>
        /// Never empty: the constructor adds the first cable and nothing removes entries, so the
        /// First and Max calls below always have an element.
        /// </summary>
        private readonly List<ElThreadedCable> _groupsCables = [];
        private readonly List<ElGroupNet> _groups = [];
        public CwColor RecordColor { get; set; } = CwColors.Blue;

        public ElThreadedCablesGroup(ElThreadedCable cable, ICanalWireTracer canalWireTracer)
        {
            _groupsCables.Add(cable);
            _canalWireTracer = canalWireTracer;
        }

        private ElThreadedCable DefaultThreadedCable => _groupsCables.First();

        [ColumnInfo(Name = "Имя кабеля", Text = WireCommonLocalizationDictionary.WireThreadCableInformation_Name, ReadOnly = true, ColumnNumber = 1, Width = 40)]
        public string CableName => DefaultThreadedCable.CableName;

        [ColumnInfo(Name = "Число", Text = WireCommonLocalizationDictionary.WireThreadCableInformation_Number, ReadOnly = false, ColumnNumber = 2, Width = 12)]
        public int CabelNumber
        {
            get => DefaultThreadedCable.CabelNumber;
            // Writing the number updates every cable in the group, while reading returns only the
            // first cable's value.
            set => _groupsCables.ForEach(gr => gr.CabelNumber = value);
        }

        [ColumnInfo(Name = "Раскладка", Text = WireCommonLocalizationDictionary.WireThreadCableInformation_Layout, ReadOnly = true, ColumnNumber = 3, Width = 12)]
        public string ThreadInfoName => DefaultThreadedCable.ThreadInfoName;

        private double CableLength => _groupsCables.Sum(seg => seg.CableLength);

        [ColumnInfo(Name = "Длина (м)", Text = WireCommonLocalizationDictionary.WireThreadCableInformation_Length, ReadOnly = true, ColumnNumber = 4, Width = 12)]
        public string LengthInMeters => DoubleParser.ToString(Math.Round(CableLength, 2), null);

        [ColumnInfo(Name = "Iд.д (А)", Text = WireCommonLocalizationDictionary.WireThreadCableInformation_Ildd, ReadOnly = true, ColumnNumber = 5, Width = 12, Application = [ApplicationTypeEnum.Electrica])]
        public string LongCurrentPrp
        {
            get
            {
                // Cables with no WireCable count as -1, so the column shows "-" when no cable has
                // a wire or every long current is zero or below; e.g. loads 0 and 16 plus one
                // cable without a wire give 16.
                var result = _groupsCables.Max(gr => gr.WireCable == null ? -1 : gr.LongLoadCurrent);
                return result > 0 ? $"{result}" : "-";
            }
        }

        [ColumnInfo(Name = "Расч. ток (А)", Text = WireCommonLocalizationDictionary.WireThreadCableInformation_RaschCurrent, ReadOnly = true, ColumnNumber = 6, Width = 12)]
        public string CalcCurrentPrp => DoubleParser.ToString(Math.Round(_groupsCables.Max(gr => gr.CalcCurrent), 2), null);

        [ColumnInfo(Name = "Тнагр.кз", Text = WireCommonLocalizationDictionary.WireThreadCableInformation_TNagr, ReadOnly = true, ColumnNumber = 7, Width = 12, Application = [ApplicationTypeEnum.Electrica])]
        public string QkPrp => DoubleParser.ToString(Math.Round(_groupsCables.Max(gr => gr.Qk), 0), null);

        public ScsCableThreadData ThreadData => DefaultThreadedCable.ThreadData;

        public bool IsSuitableThreadedCable(ElThreadedCable cable)
        {
            var cTmpCable = DefaultThreadedCable;
            // This is the matching test for AddCable, which checks nothing itself: the cable must
            // have the same thread data and the same database id as the first cable.
            return cTmpCable.ThreadData.Equals(cable.ThreadData) && cTmpCable.DbId == cable.DbId;
        }

        //группы кабелей одной разводки
        public void AddCable(ElThreadedCable cable) => _groupsCables.Add(cable);
        //группы сетей одной разводки
        public void AddGroup(ElGroupNet groupNet) => _groups.Add(groupNet);

        public void SetWire(ElWire wire)
        {
            _groupsCables.ForEach(c => c.SetWire(wire));
            // Every cable takes the wire before any group net is retraced, with true passed as the
            // second argument for each net.
            _groups.ForEach(gr => _canalWireTracer.TraceWires(gr.Group, true));
        }

        public void ResetWire()
        {
            _groupsCables.ForEach(c => c.ResetWire());
            _groups.ForEach(gr => _canalWireTracer.TraceWires(gr.Group, true));
        }

        public Predicate<ElWire> IsWireSuitablePredicate()
        {
            return DefaultThreadedCable.IsWireSuitablePredicate();
        }
    }
}
