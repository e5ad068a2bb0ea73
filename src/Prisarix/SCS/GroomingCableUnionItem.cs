/*
 * Represents one or more threads of a segment cable merged into a single tree row, for notes
 * tables and the property grid. Unlike the single-thread item, it keeps its volume label in its
 * own field, and the grid shows that label read-only. CableIds holds the merged thread ids, which
 * MultilineCablesLabel turns into one label per thread. CableCount is assigned by the caller, not
 * derived from CableIds. It drives the "Nx" prefix, the tree text and the count note field, and
 * the tree text format also depends on the application type.
 */
using JetBrains.Annotations;
using Prisarix.Electrica;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using System;
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    [NoteTable(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.CableTable, Visible = false)]
    public sealed class GroomingCableUnionItem : ItemComposite, IGroomingCableItem
    {
        #region Поля

        /// <summary>
        /// Placeholder returned by VolumeLabel when no label is stored.
        /// </summary>
        private static readonly string NotAttached = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.VolumeLabelValuesConverterNotAttached.GetLocalizedString();

        /// <summary>
        /// Created lazily by CableIds and null until that property is first read.
        /// MultilineCablesLabel relies on the null state.
        /// </summary>
        private List<int> _cableIds;
        
        private string _volumeLabel;
        #endregion

        #region Конструкторы

        public GroomingCableUnionItem([NotNull] ScsSegmentCable cable)
        {
            // The cable is required because every display property reads through it.
            Guard.ThrowIf.Argument.IsNull(cable);
            Cable = cable;
        }

        #endregion

        #region Свойства
        [NoteField(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.AcadDescriptionCable)]
        public ScsSegmentCable Cable { get; }

        /// <summary>
        /// The first access allocates the list, so callers can add ids directly.
        /// </summary>
        public List<int> CableIds => _cableIds ?? (_cableIds = new List<int>());

        [NoteField(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.CableEtmLabelMultilineText)]
        public List<string> MultilineCablesLabel
        {
            get
            {
                var lst = new List<string>();
                // If CableIds was never read, the cable's own single labels are returned. Once the
                // list exists but is empty, the result is an empty list instead.
                if (_cableIds == null)
                {
                    return Cable.SingleLabelML;
                }
                foreach (int childId in _cableIds)
                {
                    // Each id becomes the cable marking plus that id's thread suffix, so two ids
                    // give two lines with the same marking and different suffixes.
                    lst.Add(Cable.Marking + ScsSegmentCableThreadLabelGenerator.GetThreadLabel(childId, Cable.CableCount));
                }
                return lst;
            }
        }




        #region PropertyGridSetting

        [PropertyOrder(100)]
        [Property(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.VolumeLabelText, ReadOnly = true)]
        public string VolumeLabel
        {
            get
            {
                // A null or empty stored label reads back as NotAttached.
                return string.IsNullOrEmpty(_volumeLabel) ? NotAttached : _volumeLabel;
            }
            set
            {
                // Assigning the placeholder clears the stored label, so it round-trips to empty
                // rather than being stored as text.
                if (value == NotAttached)
                {
                    _volumeLabel = string.Empty;
                    return;
                }
                _volumeLabel = value;
            }
        }

        [PropertyOrder(102)]
        [Property(Text = PlatformLocalizationDictionary.WCDbCableName, ReadOnly = true)]
        public string DbCableName => Cable.Db.DbName;

        [PropertyOrder(103)]
        [Property(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.DbDiameter, ReadOnly = true)]
        public double DbDiameter => Cable.Db.Diameter;


        [PropertyOrder(104)] 
        [NoteField(Text = PlatformLocalizationDictionary.Count)]
        [Property(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.CountPrp, ReadOnly = true)]
        public int CableCount
        {
            // Plain storage written by the caller. Nothing here keeps it in step with CableIds.
            get;
            set;
        }
        [PropertyOrder(105)]
        [Property(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.IsReturnCable, ReadOnly = true,  Application = new[] { ApplicationTypeEnum.Electrica })]
        public bool IsReturnCable => Cable.IsReturnCable;

        [PropertyOrder(105)]
        [Property(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.LabelPrp, ReadOnly = true)]
        public string Label => Cable.Label;

        [PropertyOrder(106)]
        [Property(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.MasterNamePrp, ReadOnly = true)]
        public string MasterName => Cable.MasterName;

        #endregion

        [NoteField(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.NoteTableCabelCountN)]
        public string CableCountNStr
        {
            get
            {
                // For example, 3 gives "3x", while 0 or 1 gives an empty string.
                if (CableCount >= 2)
                {
                    return $"{CableCount}x";
                }
                return string.Empty;
            }
        }

        #endregion

        public override string Text
        {
            get
            {
                // The ": " separator is appended only when the master name is non-empty.
                string mn = Cable.MasterName;
                if (!string.IsNullOrEmpty(mn))
                {
                    mn += ": ";
                }
                string text;
                // Outside Host, the result is the prefix plus the DB name, with "Nx" inserted when
                // the count is above 1 (for example "M: 3xNAME"). In Host, a localized
                // label-and-diameter format is used instead, and the master name is appended in
                // parentheses without the prefix.
                if (ApplicationInformation.ApplicationType != ApplicationTypeEnum.Host)
                {
                    text = CableCount > 1 ? $"{mn}{CableCount}x{Cable.Db.DbName}" : mn + Cable.Db.DbName;
                }
                else
                {
                    text = CableCount > 1
                        ? string.Format(ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.GrooimgCableItemTextCableN.GetLocalizedString(), Cable.Label, CableCount, Cable.Db.Diameter)
                        : string.Format(ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.GrooimgCableItemTextCable.GetLocalizedString(), Cable.Label, Extensions.DoubleExtensions.ToInvariantString(Cable.Db.Diameter));
                    //Вывод мастер порта в скобках
                    text += " : (" + Cable.MasterName + ")";
                }
                return text;
            }
        }


        /// <summary>
        /// The icon reflects whether a volume label is stored, using the same placeholder
        /// comparison as VolumeLabel.
        /// </summary>
        public override IEnumerable<Enum> Images => new List<Enum> { VolumeLabel == NotAttached ? Prisarix.ObjectLib.WireCommon.Db.Images.cable_item : Prisarix.ObjectLib.WireCommon.Db.Images.cable_item_select };
    }
}
