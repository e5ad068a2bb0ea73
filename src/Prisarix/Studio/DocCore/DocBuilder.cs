/*
 * Turns a set of object trees into flat document records according to a loaded DocPattern.
 * BuildDocument loads the pattern, wraps its top-level groups in union items under a fresh root,
 * and indexes those unions by table type. Each root object, and everything the schema's child
 * provider reaches below it, is then filed into the unions: either merged into a per-union record
 * tree or appended to one flat list. Records are then emitted in order, counter placeholders in
 * field text are replaced with counter values, and line-break markers are normalised. Table
 * sub-structures are built by separate builder instances that share only the object filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Kit;
using Prisarix.Kit.Doc_Core;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;

namespace Prisarix.Studio.DocCore
{
    public class DocBuilder: IDocBuilder
    {
	    /// <summary>
	    /// Maps a table's object type to the grouping unions its objects are filed into.
	    /// BuildTableCache rebuilds it on each build, and GetTables reads it.
	    /// </summary>
	    private readonly Dictionary<Type, List<DocUnionRecordItem>> _tableCache =
		    new Dictionary<Type, List<DocUnionRecordItem>>();
        private DocPattern _pattern;
        private IChildProvider _childProvider;
        private readonly IDocumentObjectsFilter _documentObjectsFilter;
        /// <summary>
        /// A four-character marker (brace, backslash, n, brace), not a real newline.
        /// ProccessEndLine collapses and trims these markers before converting them.
        /// </summary>
        private const string NotEmptyEnter = "{\\n}";
        private const string DoubleNotEmptyEnter = "{\\n}{\\n}";

        /// <summary>
        /// Holds, per counter name, the field text that came before that counter the last time it
        /// was written. BuildDocument never clears it, so it carries over between builds on the
        /// same instance.
        /// </summary>
        private readonly Dictionary<string, string> _prevPreficsCounters = new Dictionary<string, string>();

        private IItemComposite _rootUnion;

        /// <summary>
        /// Set only by the private sub-structure overload, so nested builds always use the grouped
        /// union tree whatever the sub-pattern says.
        /// </summary>
        private bool _forceGroupByTables;

        /// <summary>
        /// Target of flat mode, used when the pattern does not group by tables; cleared at the
        /// start of each build.
        /// </summary>
        private readonly List<DocRecord> _docRecords = new List<DocRecord>();

        public DocBuilder(IDocumentObjectsFilter documentObjectsFilter = null)
        {
            _documentObjectsFilter = documentObjectsFilter;
        }

        #region IDocBuilder implementation

        public DocReport BuildDocument(IEnumerable rootItems, string docPatternName, string docType)
        {
            _docRecords.Clear();
            _pattern = DocPattern.Load(docPatternName);
            // A pattern that cannot be loaded yields no report at all. Missing root items give an
            // empty report that still carries the pattern.
            if (_pattern == null)
            {
                return null;
            }
            var report = new DocReport(docType, _pattern);
            if (rootItems == null)
            {
                return report;
            }
            // The order matters. The table cache is built from the unions just created, and the
            // child provider must be set before objects are walked, because AppendObject uses it
            // to reach children and the filter applies only when a provider is present.
            BuildUnions(_pattern);
            BuildTableCache();
            _childProvider = _pattern.DocSchema.ChildProvider;
            foreach (object item in rootItems)
            {
                AppendObject(item);
            }
            // Grouped mode walks the union tree, so records come out per group with headers and
            // spacing. Flat mode emits records in the order objects were appended.
            report.DocRecords = _pattern.DoGroupByTables ? GenerateDocRecords(_rootUnion) : GenerateDocRecords();
            // Counters run before line-break processing, so the text seen as a counter's prefix
            // still contains raw markers.
            ProccessCounters(report.DocRecords);
            ProccessEndLine(report.DocRecords);
            return report;
        }

        #endregion

        /// <summary>
        /// Builds records for a table sub-structure with the same steps as the public overload,
        /// except that grouping is forced, no report is made, and counters and line breaks are left
        /// untouched.
        /// </summary>
        private IEnumerable<DocRecord> BuildDocument(IEnumerable<object> rootItems, DocPattern pattern)
        {
            _docRecords.Clear();
            _forceGroupByTables = true;
            _pattern = pattern;
            if (_pattern == null)
            {
                return null;
            }
            BuildUnions(_pattern);
            BuildTableCache();
            _childProvider = _pattern.DocSchema.ChildProvider;
            foreach (object item in rootItems)
            {
                AppendObject(item);
            }
            return GenerateDocRecords(_rootUnion);
        }

        /// <summary>
        /// Collects records from the union tree recursively. A non-composite yields nothing, a
        /// union is expanded by GenerateGroupRecords (which recurses into its own child unions),
        /// and any other composite, such as the root, concatenates its children.
        /// </summary>
        private List<DocRecord> GenerateDocRecords(IItem item)
        {
            var list = new List<DocRecord>();
            if (!(item is IItemComposite))
            {
                return list;
            }
            var docUnionRecordItem = item as DocUnionRecordItem;
            if (docUnionRecordItem != null)
            {
                list.AddRange(GenerateGroupRecords(docUnionRecordItem));
            }
            else
            {
                foreach (IItem child in ((IItemComposite)item).Children)
                {
                    list.AddRange(GenerateDocRecords(child));
                }
            }
            return list;
        }

        private List<DocRecord> GenerateDocRecords()
        {
            var list = new List<DocRecord>();
            foreach (DocRecord docRec in _docRecords)
            {
                list.AddRange(docRec.GenerateGroupRecords(_pattern.Document, false));
            }
            return list;
        }

        private void ProccessEndLine(IReadOnlyList<DocRecord> records)
        {
            foreach (DocRecord record in records)
            {
                foreach (DocRecordField item in record.Fields)
                {
                    var value = item.StringValue;
                    // Replace does not rescan its own output, so three markers in a row become two
                    // on the first pass; looping until none remain collapses any run to one.
                    // Example: marker,A,marker,marker,B,marker becomes marker,A,marker,B,marker,
                    // is trimmed to A,marker,B, and ends as A, newline, B.
                    while (value.Contains(DoubleNotEmptyEnter))
                    {
                        value = value.Replace(DoubleNotEmptyEnter, NotEmptyEnter);
                    }
                    while (value.StartsWith(NotEmptyEnter))
                    {
                        value = value.Remove(0, NotEmptyEnter.Length);
                    }
                    while (value.EndsWith(NotEmptyEnter))
                    {
                        value = value.Remove(value.Length - NotEmptyEnter.Length, NotEmptyEnter.Length);
                    }
                    value = value.Replace(NotEmptyEnter, "\n");
                    // Escaped newlines that were not part of a marker also become real line
                    // breaks.
                    value = value.Replace("\\n", "\n");
                    item.StringValue = value;
                }
            }
        }

        /// <summary>
        /// Rebuilds each field's text part by part. Text outside square brackets is copied as is. A
        /// bracketed name is replaced by the value of the record group's counter with that name, or
        /// kept as its own text when the group has no such counter.
        /// </summary>
        private void ProccessCounters(List<DocRecord> records)
        {
            foreach (DocRecord record in records)
            {
                foreach (DocRecordField f in record.Fields)
                {
                    string text = string.Empty;
                    foreach (MaskPart maskPart in MaskPart.ParseMask(f.StringValue, "[", "]"))
                    {
                        if (!maskPart.IsValue)
                        {
                            text += maskPart.Part;
                        }
                        else
                        {
                            PatternCounterItem.CounterItem.CounterValueItem counter = record.GroupItem.GetCounter(maskPart.Part);
                            if (counter != null)
                            {
                                // The text built so far for this field acts as the counter's
                                // prefix. When it differs from the prefix seen last time for the
                                // same counter name, the counter is reset before its value is
                                // written.
                                if (!IsNeedResetCounter(text, maskPart.Part))
                                {
                                    text += counter.Value;
                                }
                                else
                                {
                                    counter.ResetCounter();
                                    text += counter.Value;
                                }
                            }
                            else
                            {
                                text += maskPart.Part;
                            }
                        }
                    }
                    f.StringValue = text;
                }
            }
        }

        /// <summary>
        /// The first sighting of a counter stores its prefix and asks for no reset. An unchanged
        /// prefix asks for none, and a changed one is stored and asks for a reset. Example for
        /// counter N with prefixes "1.", "1.", "2.": false, false, true.
        /// </summary>
        private bool IsNeedResetCounter(string prefics, string counterName)
        {
	        if (!_prevPreficsCounters.ContainsKey(counterName))
	        {
		        _prevPreficsCounters.Add(counterName, prefics);
		        return false;
	        }
	        _prevPreficsCounters.TryGetValue(counterName, out var value);
	        if (value == prefics)
	        {
		        return false;
	        }
	        _prevPreficsCounters[counterName] = prefics;
	        return true;
        }


        /// <summary>
        /// Output for one union, in this order: an optional category header, its own records sorted
        /// and expanded, the records of its child unions, and an optional trailing blank record.
        /// </summary>
        private List<DocRecord> GenerateGroupRecords(DocUnionRecordItem item)
        {
            var list = new List<DocRecord>();
            // A header is made only for groups that have no table and do not group by category.
            // When the group item is not a PatternDocCategoryItem, the cast gives null and
            // GenerateCategory returns nothing.
            if (item.GroupItem.GetTableItem() == null && !item.GroupItem.DoCategoryGrouping)
            {
                list = GenerateCategory(item.GroupItem as PatternDocCategoryItem);
            }
            var groupRecords = new List<DocRecord>();
            List<DocRecord> recordList = item.GetRecordList();
            CollectionUtills.InsertionSort(recordList);
            // Each record takes its split-line flag from the previous record's group. So the first
            // record never has one, and a flag on one group affects the record that follows it.
            var hasSplitLine = false;
            foreach (DocRecord docRec in recordList)
            {
                docRec.HasSplitLine = hasSplitLine;
                groupRecords.AddRange(docRec.GenerateGroupRecords(_pattern.Document,
                    _pattern.Structure.IsSumForEveryBaseElement));
                hasSplitLine = docRec.GroupItem.HasSplitLine;
            }
            foreach (IItem child in item.Children)
            {
                groupRecords.AddRange(GenerateDocRecords(child));
            }
            if (item.GroupItem.HasEndSpaceLine && groupRecords.Count > 0)
            {
                var docRecord = new DocRecord(_pattern.Document);
                groupRecords.Add(docRecord);
            }
            // When the union produced no records, its category header is dropped too, so empty
            // groups leave nothing in the document.
            if (groupRecords.Count == 0)
            {
                return new List<DocRecord>();
            }
            list.AddRange(groupRecords);
            return list;
        }

        private List<DocRecord> GenerateCategory(PatternDocCategoryItem item)
        {
            var list = new List<DocRecord>();
            if (item == null)
            {
                return list;
            }
            // A record built only from the category item, with no object, supplies the header. A
            // blank spacer record follows when the category asks for a leading space line.
            var docRec = new DocRecord(null, item);
            DocRecord ownDocRecord = docRec.GetOwnDocRecord(_pattern.Document, false);
            list.Add(ownDocRecord);
            if (item.HasStartSpaceLine)
            {
                list.Add(new DocRecord(_pattern.Document));
            }
            return list;
        }

        private IList GetChildren(object obj)
        {
            return _childProvider?.GetChildren(obj) ?? (IList)new List<object>();
        }


        /// <summary>
        /// Depth-first walk that files each object before its children. The filter in
        /// AppendObjectThis only skips filing the object itself, so the children of an excluded
        /// object are still visited.
        /// </summary>
        private void AppendObject(object item)
        {
            AppendObjectThis(item);
            foreach (object child in GetChildren(item))
            {
                AppendObject(child);
            }
        }

        private void AppendObjectThis(object item)
        {
            if (_childProvider != null && _documentObjectsFilter != null && !_documentObjectsFilter.UseObjectInDocument(item))
            {
                return;
            }
            // Lookup uses the runtime type; objects whose type matches no table are skipped
            // silently.
            Type key = item.GetType();
            List<DocUnionRecordItem> tables = GetTables(key);
            if (tables == null)
            {
                return;
            }
            foreach (DocUnionRecordItem rootItem in tables)
            {
                if (_pattern.DoGroupByTables || _forceGroupByTables)
                {
                    AppendObject(item, null, rootItem);
                }
                else
                {
                    AppendObjectToList(item, null, rootItem);
                }
            }
        }

        /// <summary>
        /// An exact type hit wins. Otherwise the first cached type that the given type derives from
        /// or implements is used, in dictionary enumeration order, and null comes back when none
        /// fits. Matches found for derived types are not added to the cache.
        /// </summary>
        public List<DocUnionRecordItem> GetTables(Type type)
        {
            if (_tableCache.TryGetValue(type, out var result))
            {
                return result;
            }
            return _tableCache.Keys.Where(delegate (Type key)
            {
                return key.IsAssignableFrom(type);
            }).Select(delegate (Type key)
            {
                return _tableCache[key];
            }).FirstOrDefault();
        }

        private void BuildTableCache()
        {
	        _tableCache.Clear();
	        foreach (DocUnionRecordItem childTable in GetChildTables(_rootUnion))
	        {
		        // Only unions whose group is a table are indexed. The object is filed under the
		        // grouping union above the table, and a union reached from several tables of the
		        // same type is listed once.
		        if (!(childTable.GroupItem is PatternTableItem patternTableItem))
		        {
			        continue;
		        }
		        DocUnionRecordItem upLevelGroupingItem = childTable.GetUpLevelGroupingItem();
		        if (_tableCache.TryGetValue(patternTableItem.SchemaTable.TableType, out var value))
		        {
			        List<DocUnionRecordItem> list = value;
			        if (!list.Contains(upLevelGroupingItem))
			        {
				        list.Add(upLevelGroupingItem);
			        }
			        continue;
		        }
		        _tableCache.Add(patternTableItem.SchemaTable.TableType, new List<DocUnionRecordItem>
		        {
			        upLevelGroupingItem
		        });
	        }
        }

        private List<DocUnionRecordItem> GetChildTables(IItemComposite composite)
        {
            var list = new List<DocUnionRecordItem>();
            if (composite is DocUnionRecordItem unionRecordItem)
            {
                list.Add(unionRecordItem);
            }
            foreach (IItem item in composite.Children)
            {
                if (item is IItemComposite composite2)
                {
                    list.AddRange(GetChildTables(composite2));
                }
            }
            return list;
        }


        /// <summary>
        /// Files an object into the grouped tree. A new record is built and given its
        /// sub-structures, then merged into an existing record of the same category in the target
        /// list, or added to that list. Nested unions listing the object's runtime type repeat this
        /// with the surviving record as parent, so equal categories share one record at each level.
        /// </summary>
        private void AppendObject(object item, DocRecord parentRec, DocUnionRecordItem unionRec)
        {
	        Guard.ThrowIf.Argument.IsNull(unionRec, nameof(unionRec));
	        Guard.ThrowIf.Argument.IsNull(item, nameof(item));
	        var docRecord = new DocRecord(item, unionRec.GroupItem)
	        {
		        UnionRecord = unionRec
	        };
	        // At the top level, records go straight into the union; below it, they go into the
	        // parent record's own list.
	        List<DocRecord> list = parentRec != null ? parentRec.GetRecordList() : unionRec.GetRecordList();
	        AddObjectSubStructure(item, docRecord, unionRec);
	        DocRecord docRecord2 = FindRecord(list, docRecord);
	        if (docRecord2 == null)
	        {
		        docRecord2 = docRecord;
		        list.Add(docRecord);
	        }
	        else
	        {
		        docRecord2.AppendRecord(docRecord);
	        }
	        foreach (IItem child in unionRec.Children)
	        {
		        // Unlike GetTables, this matches on the runtime type itself, so base types listed
		        // on a union do not match here.
		        if (child is DocUnionRecordItem docUnionRecordItem && docUnionRecordItem.Types.Contains(item.GetType()))
		        {
			        AppendObject(item, docRecord2, docUnionRecordItem);
		        }
	        }
        }

        private void AppendObjectToList(object item, DocRecord parentRec, DocUnionRecordItem unionRec)
        {
	        // Flat mode creates one record per object per union, with no category merging.
	        var record = new DocRecord(item, unionRec.GroupItem)
	        {
		        UnionRecord = unionRec
	        };
	        _docRecords.Add(record);
        }

        /// <summary>
        /// Sub-structures are built only when the group has a table item, its schema table declares
        /// a substructure, and that table item holds DocPattern children.
        /// </summary>
        private void AddObjectSubStructure(object item, DocRecord record, DocUnionRecordItem unionRec)
        {
	        IPatternTableItem tableItem = unionRec.GroupItem.GetTableItem();
	        if (tableItem == null)
	        {
		        return;
	        }
	        if (!tableItem.SchemaTable.HasSubstructure)
	        {
		        return;
	        }
	        List<DocPattern> children = ((IItemComposite)tableItem).GetChildren<DocPattern>();
	        if (children.Count == 0)
	        {
		        return;
	        }
	        foreach (DocPattern subPattern in children)
	        {
		        // Each sub-pattern gets its own builder, so caches and records stay separate from
		        // this build; only the object filter is passed on.
		        var docBuilder = new DocBuilder(_documentObjectsFilter);
		        IList<object> structureData = GetStructureData(item, subPattern);
		        // When the sub-pattern yields no list, the object itself becomes the single root
		        // of the sub-build.
		        if (structureData.Count == 0)
		        {
			        structureData.Add(item);
		        }
		        record.SubRecords.AddRange(docBuilder.BuildDocument(structureData, subPattern));
	        }
        }

        /// <summary>
        /// The list comes from the field tagged on the sub-pattern's first mask part. No mask
        /// parts, no such field, or a value that is not an IList all give an empty list.
        /// </summary>
        private IList<object> GetStructureData(object item, DocPattern subPattern)
        {
	        var list = new List<object>();
	        if (subPattern.MaskParts.Count == 0)
	        {
		        return list;
	        }
	        if (!(subPattern.MaskParts[0].Tag is DocSchemaTableField docSchemaTableField))
	        {
		        return list;
	        }
	        var obj = docSchemaTableField.GetValue(item) as IList;
	        if (obj != null)
	        {
		        list.AddRange(obj.Cast<object>());
	        }
	        return list;
        }

        private DocRecord FindRecord(List<DocRecord> records, DocRecord record)
        {
	        foreach (DocRecord docRecord in records)
	        {
		        if (docRecord.IsEqualCategory(record))
		        {
			        return docRecord;
		        }
	        }
	        return null;
        }

        /// <summary>
        /// Only top-level PatternGroupItems become unions; other structure children are ignored. A
        /// new root is made each time, so earlier builds leave no unions behind.
        /// </summary>
        private void BuildUnions(DocPattern pattern)
        {
            _rootUnion = new ItemComposite();
            foreach (IItem item in pattern.Structure.Children)
            {
                if (item is PatternGroupItem group)
                {
                    var docUnionRecordItem = new DocUnionRecordItem(group);
                    _rootUnion.Children.Add(docUnionRecordItem);
                }
            }
        }
    }
}
