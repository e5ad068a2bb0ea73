using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Electrica.Localization;

namespace Prisarix.Electrica.Reports
{
    /// <summary>
    /// Одна запись справочника по групповым соединениям на всю группу фидера: групповые записи
    /// одного фидера, сложенные в одну.
    /// </summary>
    [CableRegisterTable(Text = ElectricaCoreLocalizationDictionary.КЖ_ГрупповыеСоединения)]
    public sealed class ElGroupDicRecordGroup : ElCalcCableDicRecord
    {
        private readonly IReadOnlyList<ElGroupDicRecord> _records;

        /// <summary>
        /// The group starts where its first record starts and ends where its last record ends;
        /// lengths are summed, the trace channels of all records are listed together (merged by
        /// name and size when <paramref name="aggregateSameCabelSupports"/> is set), and the
        /// marking, board and consumer are the first record's.
        /// </summary>
        public ElGroupDicRecordGroup(List<ElGroupDicRecord> records, bool aggregateSameCabelSupports)
            : base(JoinTraceCanals(records, r => r.TraceCanalsName),
                   JoinTraceCanals(records, r => r.TraceCanalsLength),
                   JoinTraceCanals(records, r => r.TraceCanalSizes),
                   aggregateSameCabelSupports)
        {
            if (records == null)
                throw new ArgumentNullException(nameof(records));
            if (records.Count == 0)
                throw new ArgumentException("A group needs at least one record.", nameof(records));

            _records = records;
            var first = records[0];
            SchemaWire = first.SchemaWire;
            CabelMarking = first.CabelMarking;
            ShellName = first.ShellName;
            Consumer = first.Consumer;
            Length = records.Sum(r => r.Length);
            TracePath = string.Join(";\r\n", records.Select(r => r.TracePath).Where(p => !string.IsNullOrEmpty(p)).Distinct());
        }

        /// <summary>
        /// The records that make up the group, in their order.
        /// </summary>
        public IReadOnlyList<ElGroupDicRecord> Records => _records;

        public override IAcadObject ObjectFrom
        {
            get => _records[0].ObjectFrom;
            set { }
        }

        public override IAcadObject ObjectTo
        {
            get => _records[_records.Count - 1].ObjectTo;
            set { }
        }

        public override ILabeledObject MarkingObjectFrom => _records[0].MarkingObjectFrom;

        public override ILabeledObject MarkingObjectTo => _records[_records.Count - 1].MarkingObjectTo;

        /// <summary>
        /// Joins one trace-channel list of every record that has all three lists, so that the
        /// three joined lists stay parallel.
        /// </summary>
        private static string JoinTraceCanals(List<ElGroupDicRecord> records, Func<ElGroupDicRecord, string> list)
        {
            if (records == null)
                return string.Empty;

            return string.Join(";\r\n", records
                .Where(r => !string.IsNullOrEmpty(r.TraceCanalsName) && !string.IsNullOrEmpty(r.TraceCanalsLength) && !string.IsNullOrEmpty(r.TraceCanalSizes))
                .Select(list));
        }
    }
}
