/*
 * Builds flat rows of DocRecordField values, either shaped by a document's columns or taken from a
 * source object through a group's table columns. Group records form a tree: child records in
 * _records, reached through GetRecordList, and SubRecords. IsEqualCategory decides whether two
 * records belong to the same category, and AppendRecord merges such records by joining or summing
 * ADD columns. GenerateGroupRecords sorts children with CompareTo, using the group's
 * SortMaskParts, and flattens the tree into document-shaped output rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Kit.Doc_Core;
using Prisarix.Utils;
using PatternGroupAddColumnType = Prisarix.Kit.Doc_Core.PatternGroupAddColumnType;
using PatternGroupColumnType = Prisarix.Kit.Doc_Core.PatternGroupColumnType;
using PatternGroupItem = Prisarix.Kit.Doc_Core.PatternGroupItem;
using PatternTableColumnItem = Prisarix.Kit.Doc_Core.PatternTableColumnItem;

namespace Prisarix.Studio.DocCore
{
    public class DocRecord : IComparable<DocRecord>
    {
        public List<DocRecordField> Fields { get; } = new();

        /// <summary>
        /// GetRecordList returns this list itself, so callers fill it directly;
        /// GenerateGroupRecords sorts it in place.
        /// </summary>
        private readonly List<DocRecord> _records = new();

        public List<DocRecord> SubRecords { get; } = new();

        public CwColor RecordColor { get; set; } = CwColors.Black;

        /// <summary>
        /// Creates one field per PatternDocumentColumnItem child, in child order; other children
        /// are skipped, and GroupItem is left unset.
        /// </summary>
        public DocRecord(PatternDocumentItem documentItem)
        {
            foreach (var item in documentItem.Children)
            {
                if (item is not PatternDocumentColumnItem)
                {
                    continue;
                }
                var docRowItem = new DocRecordField((PatternDocumentColumnItem)item);
                Fields.Add(docRowItem);
            }
        }
        /// <summary>
        /// Creates one field per PatternTableColumnItem child, in order; AppendRecord and
        /// IsEqualCategory pair fields by index, so both records must come from the same group for
        /// the positions to match.
        /// </summary>
        public DocRecord(object item, PatternGroupItem groupItem)
        {
            Guard.ThrowIf.Argument.IsNull(groupItem, nameof(groupItem));
            GroupItem = groupItem;
            foreach (var child in groupItem.Children)
            {
                if (child is not PatternTableColumnItem)
                {
                    continue;
                }
                var colItem = child as PatternTableColumnItem;
                var docItem = new DocRecordField(item, colItem);
                Fields.Add(docItem);
            }
        }

        public DocRecordItem GetItem()
        {
            var item = new DocRecordItem();
            foreach (var row in Fields)
            {
                item.Children.Add(row.GetItem());
            }
            return item;
        }

        /// <summary>
        /// Only ADD columns change; all other fields keep this record's values. A STRING column
        /// appends the incoming non-empty text and inserts Splitter only when text already exists:
        /// "A" plus "B" with splitter ", " gives "A, B", and empty plus "B" gives "B".
        /// </summary>
        public void AppendRecord(DocRecord record)
        {
            for (var idx = 0; idx < Fields.Count; idx++)
            {
                if (Fields[idx].TableColumnItem != null && Fields[idx].TableColumnItem.ColumnType == PatternGroupColumnType.ADD)
                {
                    if (Fields[idx].TableColumnItem.AddColumnType == PatternGroupAddColumnType.STRING)
                    {
                        if (!string.IsNullOrEmpty(record.Fields[idx].StringValue))
                        {
                            if (!string.IsNullOrEmpty(Fields[idx].StringValue))
                            {
                                Fields[idx].StringValue += Fields[idx].TableColumnItem.Splitter;
                            }
                            Fields[idx].StringValue += record.Fields[idx].StringValue;
                        }
                    }
                    if (Fields[idx].TableColumnItem.AddColumnType == PatternGroupAddColumnType.NUMBER)
                    {
                        // Summing through decimal avoids double drift: 0.1 plus 0.2 gives exactly
                        // 0.3 before the value is reformatted into StringValue.
                        Fields[idx].DoubleValue = (double)((decimal)Fields[idx].DoubleValue + (decimal)record.Fields[idx].DoubleValue);
                        Fields[idx].StringValue = Fields[idx].DoubleValue.ToCwFormatedString();
                    }
                }
            }
            foreach (var rec in record.SubRecords)
            {
                // Each incoming subrecord merges into the first subrecord of equal category; if
                // there is none, it is dropped.
                SubRecords.Find(r => rec.IsEqualCategory(r))?.AppendRecord(rec);
            }
        }

        public PatternGroupItem GroupItem { get; set; }

        /// <summary>
        /// Compares field by field, by index. Any NOT_CATEGORIZE column makes the records never
        /// equal. An ADD column differs only when both sides carry differing original values.
        /// CATEGORIZE columns and fields without a table column compare StringValue. Other column
        /// types are ignored. Then subrecord counts, and each subrecord pair in order, must match.
        /// </summary>
        public bool IsEqualCategory(DocRecord record)
        {
            for (var idx = 0; idx < Fields.Count; idx++)
            {
                if (Fields[idx].TableColumnItem != null)
                {
                    if (Fields[idx].TableColumnItem.ColumnType == PatternGroupColumnType.NOT_CATEGORIZE) return false;
                    if (Fields[idx].TableColumnItem.ColumnType == PatternGroupColumnType.ADD)
                    {
                        if (Fields[idx].IsOriginalValue && record.Fields[idx].IsOriginalValue && Fields[idx].OriginalValue != record.Fields[idx].OriginalValue)
                        {
                            return false;
                        }
                        continue;
                    }
                    if (Fields[idx].TableColumnItem.ColumnType != PatternGroupColumnType.CATEGORIZE) continue;
                }
                if (Fields[idx].StringValue != record.Fields[idx].StringValue)
                {
                    return false;
                }
            }
            if (record.SubRecords.Count != SubRecords.Count)
            {
                return false;
            }
            for (var idx = 0; idx < SubRecords.Count; idx++)
            {
                if (!SubRecords[idx].IsEqualCategory(record.SubRecords[idx]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Linear search; returns the first field with that DocFieldName, or null.
        /// </summary>
        public DocRecordField this[string column]
        {
            get
            {
                foreach (var field in Fields)
                {
                    if (field.DocFieldName == column)
                    {
                        return field;
                    }
                }
                return null;
            }
        }

        public DocRecordField GetFieldByText(string part)
        {
            foreach (var field in Fields)
            {
                if (field.TableColumnItem.Text == part)
                    return field;
            }
            return null;
        }

        public DocUnionRecordItem UnionRecord { get; set; }

        internal List<DocRecord> GetRecordList()
        {
            return _records;
        }

        /// <summary>
        /// Производим сортировку и группировку
        /// </summary>
        internal IEnumerable<DocRecord> GenerateGroupRecords(PatternDocumentItem patternDocumentItem, bool copyFieldInfo = false)
        {
            // Output order: an empty document row when HasSplitLine is set, then this record's own
            // row (only if some column maps to a document column other than "Не выводить"), then
            // the SubRecords unchanged, then each sorted child's output, recursively.
            CollectionUtills.InsertionSort(_records);
            var resultList = new List<DocRecord>();

            if (HasSplitLine)
            {
                var pdr = new DocRecord(patternDocumentItem);
                resultList.Add(pdr);
            }

            if (Fields.Any(f => f.TableColumnItem != null && f.TableColumnItem.DocumentColumn != "Не выводить"))
            {
                var pdr = GetOwnDocRecord(patternDocumentItem, copyFieldInfo);
                resultList.Add(pdr);
            }

            resultList.AddRange(SubRecords);

            // A child's split line comes from the previous sibling's group, so the first child
            // never starts with one; with children A and B where A's group has HasSplitLine, B's
            // output begins with an empty row.
            var hasSplitLine = false;
            foreach (var rec in GetRecordList())
            {
                rec.HasSplitLine = hasSplitLine;
                resultList.AddRange(rec.GenerateGroupRecords(patternDocumentItem, copyFieldInfo));
                hasSplitLine = rec.GroupItem.HasSplitLine;
            }
            return resultList;
        }

        /// <summary>
        /// Copies only the fields whose DocFieldName exists in the document layout, using
        /// GetProcessedValue. With copyFieldInfo set, it also stores the original value,
        /// DoubleValue and column, so IsEqualCategory and AppendRecord can later compare and merge
        /// these output rows.
        /// </summary>
        public DocRecord GetOwnDocRecord(PatternDocumentItem patternDocumentItem, bool copyFieldInfo = false)
        {
            var rec = new DocRecord(patternDocumentItem);
            foreach (var row in Fields)
            {
                if (rec[row.DocFieldName] != null)
                {
                    rec[row.DocFieldName].StringValue = row.GetProcessedValue(this);
                    // Set inside the loop, so GroupItem stays null when no field matches a
                    // document column.
                    rec.GroupItem = GroupItem;
                    if (copyFieldInfo)
                    {
                        rec[row.DocFieldName].IsOriginalValue = true;
                        rec[row.DocFieldName].OriginalValue = rec[row.DocFieldName].StringValue;
                        rec[row.DocFieldName].DoubleValue = row.DoubleValue;
                        rec[row.DocFieldName].TableColumnItem = row.TableColumnItem;
                    }
                }
            }
            return rec;
        }


        public bool HasSplitLine { get; set; }

        /// <summary>
        /// Walks the group's SortMaskParts and returns the first nonzero field comparison. A
        /// non-value "-" part reverses only the next value part, because sign resets after every
        /// comparison: with parts "-", Date, Name, records sort descending by Date and then
        /// ascending by Name.
        /// </summary>
        public int CompareTo(DocRecord other)
        {
            var sign = 1;

            foreach (var mask in GroupItem.SortMaskParts)
            {
                if (!mask.IsValue)
                {
                    if (mask.Part == "-")
                    {
                        sign = -1;
                    }
                    continue;
                }
                var f1 = GetFieldByColumnName(mask.Part);
                var f2 = other.GetFieldByColumnName(mask.Part);
                var compre = sign * f1.CompareTo(f2);
                sign = 1;
                if (compre != 0)
                {
                    return compre;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same lookup as GetFieldByText: the first field whose column Text matches, or null.
        /// </summary>
        public DocRecordField GetFieldByColumnName(string column)
        {
            DocRecordField field = null;
            foreach (var fld in Fields)
            {
                if (fld.TableColumnItem.Text == column)
                {
                    field = fld;
                    break;
                }
            }
            return field;
        }
    }
}
