/*
 * Wraps a Revit ScheduleDefinition behind IRevitScheduleDefinition and converts between the
 * wrapper interfaces and Revit API objects in both directions. Arguments passed in as wrapper
 * interfaces are unwrapped by casting to the concrete wrapper classes. Any other implementation of
 * those interfaces makes the cast throw. Looking up a schedulable field by parameter id goes
 * through a lazily filled cache, and the id-based AddField overload depends on that lookup. Every
 * read returns a new wrapper around the Revit object.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.Extensions;

namespace Prisarix.RPlatform.Realization.General
{
    internal sealed class RevitScheduleDefinition : IRevitScheduleDefinition
    {
        /// <summary>
        /// Keyed by each schedulable field's ParameterId. It is filled on the first lookup and
        /// never refreshed, so later changes to the definition's schedulable fields are not seen.
        /// </summary>
        private Dictionary<RevitElementId, IRevitSchedulableField> _fieldCache;

        public RevitScheduleDefinition(ScheduleDefinition scheduleDefinition)
        {
            ThrowIf.Argument.IsNull(scheduleDefinition, nameof(scheduleDefinition));

            Definition = scheduleDefinition;
        }

        private ScheduleDefinition Definition { get; }

        public bool IsItemized
        {
            get => Definition.IsItemized;
            set => Definition.IsItemized = value;
        }

        public IRevitScheduleField AddField(IRevitSchedulableField schedulableField)
        {
            ThrowIf.Argument.IsNull(schedulableField, nameof(schedulableField));

            return new RevitScheduleField(
                Definition.AddField(((RevitSchedulableField)schedulableField).SchedulableField));
        }

        /// <summary>
        /// The id is resolved through GetSchedulableField, so an id with no schedulable field
        /// throws before anything is added.
        /// </summary>
        public IRevitScheduleField AddField(RevitElementId builtInParameter) =>
            AddField(GetSchedulableField(builtInParameter));

        public IRevitScheduleField AddField(RevitScheduleFieldType fieldType)
        {
            // The enum is converted by its numeric value, so each RevitScheduleFieldType member
            // reaches the ScheduleFieldType with the same number.
            return new RevitScheduleField(Definition.AddField((ScheduleFieldType)fieldType));
        }

        public IEnumerable<IRevitSchedulableField> GetSchedulableFields()
        {
            return Definition.GetSchedulableFields().Select(x => new RevitSchedulableField(x));
        }

        public IRevitSchedulableField GetSchedulableField(RevitElementId builtInParameter)
        {
            if (_fieldCache == null)
            {
                _fieldCache = new Dictionary<RevitElementId, IRevitSchedulableField>();
                // This uses indexer assignment rather than Add, so if two fields share a
                // ParameterId, the later one silently replaces the earlier one.
                GetSchedulableFields().ForEach(sf => _fieldCache[sf.ParameterId] = sf);
            }

            // A missing key throws KeyNotFoundException from the dictionary indexer.
            return _fieldCache[builtInParameter];
        }

        public void AddFilter(IRevitScheduleFilter filter)
        {
            Definition.AddFilter(((RevitScheduleFilter)filter).Filter);
        }

        public void AddSortGroupField(IRevitScheduleSortGroupField field)
        {
            Definition.AddSortGroupField(((RevitScheduleSortGroupField)field).Field);
        }

        public void AddEmbeddedSchedule(RevitElementId elementId)
        {
            Definition.AddEmbeddedSchedule(elementId.ToRevitId());
        }

        public IRevitScheduleField GetField(int index)
        {
            return new RevitScheduleField(Definition.GetField(index));
        }

        /// <summary>
        /// A new wrapper is built on every access, and its constructor throws if Revit returns no
        /// embedded definition.
        /// </summary>
        public IRevitScheduleDefinition EmbeddedDefinition => new RevitScheduleDefinition(Definition.EmbeddedDefinition);
    }
}
