/*
 * Mirrors a PatternGroupItem tree. The constructor creates one child per nested group,
 * recursively, and collects the table types of its own table and of all descendants, without
 * duplicates. DocRecords holds the records for this level. GetUpLevelGroupingItem climbs while the
 * parent's group does category grouping.
 */
using System;
using System.Collections.Generic;
using Prisarix.Kit.Doc_Core;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using PatternGroupItem = Prisarix.Kit.Doc_Core.PatternGroupItem;

namespace Prisarix.Studio.DocCore
{
    public class DocUnionRecordItem : ItemComposite
    {
        public List<Type> Types { get; } = new();

        public DocUnionRecordItem()
        {
        }

        /// <summary>
        /// Throws through the guard when the group's table item has no SchemaTable; the own table
        /// type is added first, before Build merges those of the children.
        /// </summary>
        public DocUnionRecordItem(PatternGroupItem groupItem)
        {
            GroupItem = groupItem;

            var tableItem = groupItem.GetTableItem();
            if (tableItem != null)
            {
                Guard.ThrowIf.Variable.IsNull(tableItem.SchemaTable, nameof(tableItem.SchemaTable));
                Types.Add(tableItem.SchemaTable.TableType);
            }

            Build();
        }

        private void Build()
        {
            foreach (var child in GroupItem.Children)
            {
                if (child is not PatternGroupItem childGroupItem)
                {
                    continue;
                }

                var docRecordGroupItem = new DocUnionRecordItem(childGroupItem);

                Children.Add(docRecordGroupItem);
                // Merges child types in first-seen order, skipping types already listed.
                foreach (var type in docRecordGroupItem.Types)
                {
                    if (!Types.Contains(type))
                    {
                        Types.Add(type);
                    }
                }
            }
        }

        public PatternGroupItem GroupItem { get; set; }

        public List<DocRecord> DocRecords { get; } = new();

        public List<DocRecord> GetRecordList()
        {
            return DocRecords;
        }

        /// <summary>
        /// Climbs through parents whose group has DoCategoryGrouping: for A &gt; B &gt; C where A
        /// and B group, calling it on C returns A; it returns this when the parent is not a union
        /// item or does not group.
        /// </summary>
        public DocUnionRecordItem GetUpLevelGroupingItem()
        {
            if (Parent is not DocUnionRecordItem)
            {
                return this;
            }

            var groupingItem = Parent as DocUnionRecordItem;
            if (!groupingItem.GroupItem.DoCategoryGrouping)
            {
                return this;
            }

            return groupingItem.GetUpLevelGroupingItem();
        }
    }
}
