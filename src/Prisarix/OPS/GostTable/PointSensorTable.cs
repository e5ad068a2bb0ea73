/*
 * Reference table for point detectors that maps a mounting height to a protection zone radius.
 * Each record covers one height band plus a radius. GetValue walks the records in order and turns
 * the first band containing the height into a PointValue.
 */
namespace Prisarix.OPS.GostTable
{
    using System;
    using global::Prisarix.CAE.Model.TableService;
    using global::Prisarix.CAE.RoomsAndFloors.EntityInstaller;
    using global::Prisarix.Extensions;
    using global::Prisarix.OPS.Localization;
    using global::Prisarix.Platform.Localization;
    using global::Prisarix.Reflection;

    /// <summary>
    /// One row: a height band (HeightFrom, HeightTo] and the zone radius used within it. ColumnInfo
    /// sets each column's key, localized header and position.
    /// </summary>
    public sealed class PointSensorRecord : ArgValRecord<double, PointValue>
    {
        [ColumnInfo(Name = nameof(HeightFrom),
            Text = ObjectLibOpsLocalizationDictionary.HeightFrom,
            ColumnNumber = 0)]
        public double HeightFrom
        {
            get;
            set;
        }

        [ColumnInfo(Name = nameof(HeightTo),
            Text = ObjectLibOpsLocalizationDictionary.HeightTo,
            ColumnNumber = 1)]
        public double HeightTo { get; set; }

        [ColumnInfo(Name = nameof(ZoneRadius),
            Text = ObjectLibOpsLocalizationDictionary.ZoneRadius,
            ColumnNumber = 3)]
        public double ZoneRadius { get; set; }

        public PointSensorRecord()
        {
        }
    }

    public sealed class PointTable : ArgValTable<double, PointValue, PointSensorRecord>, IOpsTable
    {
        /// <summary>
        /// File, name, description and kind are fixed here; TableType is the value
        /// OpsTableService.GetTable matches against.
        /// </summary>
        public PointTable(string fileName, string tableName, string tableDescription, OpsTableEnum tableType)
        {
            FileName = fileName;
            TableName = tableName;
            Description = tableDescription;
            TableType = tableType;
        }

        public OpsTableEnum TableType { get; }

        public override PointValue GetValue(double arg)
        {
            // An empty table throws with a different message than a height that matches no band.
            if (RecordList.Count == 0)
            {
                throw new RecordNotFoundException(String.Format(ObjectLibOpsLocalizationDictionary.UnknowReferenceTableMessage.GetLocalizedString(), this),
                    ToString());
            }

            foreach (var record in RecordList)
            {
                // Bands are open at the bottom and closed at the top. With bands 0–3.5 and 3.5–6,
                // height 3.5 falls in the first band, 3.51 in the second, and 0 in none. The first
                // matching record wins.
                if (arg > record.HeightFrom && arg <= record.HeightTo)
                {
                    return CreateNewRecord(record);
                }
            }

            // A height above every band, below every band, or in a gap between bands throws; the
            // height is written into the message in invariant format.
            throw new RecordNotFoundException(String.Format(ObjectLibOpsLocalizationDictionary.UnknowReferenceTableParam.GetLocalizedString(), this, arg.ToInvariantString()),
                ToString());
        }

        private PointValue CreateNewRecord(PointSensorRecord record)
        {
            // Only the radius is carried into the PointValue.
            return new PointValue(record.ZoneRadius);
        }
    }
}
