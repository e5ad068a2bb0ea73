/*
 * Builds one specification row that pairs a fire-proof cable system with a canal and collects
 * child specification objects in a private list, exposed as Content. The length properties sum
 * SpecCount over the children that implement ICanalRefToDb and round the total up with
 * _roundPrecision. CablesSummary groups ScsCord children by DbId, adds up their lengths, and joins
 * entries shaped "name-lengthм" with "+". Every computed value is rebuilt from the child list on
 * each read, so call AddChildObjects before reading lengths or the summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Guard;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.Doc_Core;
using Prisarix.ObjectLib.WireCommon.Canals.CableCanal;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.SCS;
using Prisarix.Studio.DocCore;

namespace Prisarix.ObjectLib.WireCommon.Canals.CableCanal
{
    [SpecTable(Text = WireCommonLocalizationDictionary.FireProofSystems, Category = WireCommonLocalizationDictionary.MainInformation)]
    [DocSubPattern(SchemaName = SpecFireProofSchemaName, Text = WireCommonLocalizationDictionary.FireProofSystemsSpecification)]
    public sealed class FireProofSystemSpecificationDataObject : IDbSpecificationObject
    {
        /// <summary>
        /// Creates an empty system and canal and leaves _roundPrecision at 0, which is the step
        /// then passed to every rounding call.
        /// </summary>
        public FireProofSystemSpecificationDataObject()
        {
            FireProofCableSystem = new FireProofCableSystem();
            Canal = new DbScsCanal();
        }

        /// <summary>
        /// Rejects a null canal or system. roundPrecision is stored as the step for the ceiling
        /// rounding in CanalLengthWithRoundPrecision and CablesSummary.
        /// </summary>
        public FireProofSystemSpecificationDataObject(FireProofCableSystem fireProofCableSystem, DbScsCanal canal,
            double roundPrecision)
        {
            ThrowIf.Argument.IsNull(canal, nameof(canal));
            ThrowIf.Argument.IsNull(fireProofCableSystem, nameof(fireProofCableSystem));

            FireProofCableSystem = fireProofCableSystem;
            Canal = canal;
            _roundPrecision = roundPrecision;
        }

        private const string SpecFireProofSchemaName = "SpecificationPattern";
        private readonly double _roundPrecision;
        /// <summary>
        /// Only AddChildObjects fills this list and nothing removes from it, so it only grows;
        /// Content hands out this same list, not a copy.
        /// </summary>
        private readonly List<IDbSpecificationObject> _childObjects = new();

        [SpecField(Text = WireCommonLocalizationDictionary.FireProofSystems)]
        public FireProofCableSystem FireProofCableSystem { get; }

        [SpecField(Text = WireCommonLocalizationDictionary.Canal)]
        public DbScsCanal Canal { get; }

        [SpecField(Text = WireCommonLocalizationDictionary.Cords)]
        public System.Collections.IList Content => _childObjects;

        /// <summary>
        /// The setter discards assigned values, so every instance reports 1.
        /// </summary>
        public int DbId
        {
            get => 1;
            set { }
        }

        /// <summary>
        /// Appends every item as given, so duplicates are kept and counted twice in lengths and
        /// summaries.
        /// </summary>
        public void AddChildObjects(IEnumerable<IDbSpecificationObject> specificationObjects)
        {
            ThrowIf.Argument.IsNull(specificationObjects, nameof(specificationObjects));

            _childObjects.AddRange(specificationObjects);
        }

        /// <summary>
        /// Returns a new empty list on each call, whatever the filter is and whatever children have
        /// been added.
        /// </summary>
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) => new List<IDbSpecificationObject>();

        /// <summary>
        /// Reports the rounded canal length; assignments are discarded.
        /// </summary>
        public double SpecCount
        {
            get => CanalLength;
            set { }
        }

        public bool IsSpec
        {
            get => true;
            set { }
        }

        /// <summary>
        /// Children that do not implement ICanalRefToDb are skipped. With no matching children the
        /// sum is 0 before rounding.
        /// </summary>
        private double CanalLengthWithRoundPrecision =>
            RoundExtent.RoundValue(Content.OfType<ICanalRefToDb>().Sum(canal => canal.SpecCount),
                RoundEnum.Ceiling, _roundPrecision);

        [SpecField(Text = WireCommonLocalizationDictionary.Length)]
        public double CanalLength => CanalLengthWithRoundPrecision;

        [SpecField(Text = WireCommonLocalizationDictionary.LengthPrecision1)]
        public double CanalLengthPrecision1 => Math.Round(CanalLengthWithRoundPrecision, 1);

        [SpecField(Text = WireCommonLocalizationDictionary.LengthPrecision2)]
        public double CanalLengthPrecision2 => Math.Round(CanalLengthWithRoundPrecision, 2);

        [SpecField(Text = WireCommonLocalizationDictionary.Cables)]
        public string CablesSummary
        {
            get
            {
                // Keyed by cord DbId, so cords sharing a database entry merge into one summary
                // entry.
                var cords = new Dictionary<int, CordSummaryData>();

                foreach (var cord in Content.OfType<ScsCord>())
                {
                    var summaryData = GetCordSummaryData(cord, cords);
                    // Raw lengths are summed first and rounded once per group below; for example,
                    // 3.2 and 4.5 add up to 7.7 and only 7.7 is rounded.
                    summaryData.Length += cord.SpecCount;
                }

                var cablesSummary = string.Empty;
                foreach (var cordData in cords.Values)
                {
                    ThrowIf.Variable.IsNull(cordData, nameof(cordData));

                    // The "+" goes before every entry except the first, so a single cord gives no
                    // separator and no cords gives an empty string.
                    if (!string.IsNullOrEmpty(cablesSummary)) cablesSummary += "+";
                    // A cord without a Db gives an empty name, so its entry starts with "-".
                    var cordName = cordData.Cord.Db?.DbName ?? string.Empty;
                    var length = RoundExtent.RoundValue(cordData.Length, RoundEnum.Ceiling, _roundPrecision);
                    var cordDesignationWithLength = $"{cordName}-{length}м";

                    cablesSummary += cordDesignationWithLength;
                }

                return cablesSummary;
            }
        }

        private CordSummaryData GetCordSummaryData(ScsCord cord, Dictionary<int, CordSummaryData> cordDictionary)
        {
            // Looks up cord.DbId and, when it is absent, stores a new accumulator built from this
            // cord, so the first cord seen for an id supplies the name shown.
            var summaryData = cordDictionary.GetOrAdd(cord.DbId, () => new CordSummaryData(cord));
            ThrowIf.Variable.IsNull(summaryData, nameof(summaryData));

            return summaryData;
        }

        /// <summary>
        /// True until AddChildObjects has added at least one object.
        /// </summary>
        public bool IsEmpty => _childObjects.IsEmpty();

        /// <summary>
        /// A per-DbId accumulator: the representative cord plus the running length that
        /// CablesSummary increments.
        /// </summary>
        private sealed class CordSummaryData
        {
            public CordSummaryData(ScsCord cord)
            {
                Guard.ThrowIf.Argument.IsNull(cord, nameof(cord));
                Cord = cord;
            }

            public ScsCord Cord { get; }

            public double Length { get; set; }
        }
    }
}
