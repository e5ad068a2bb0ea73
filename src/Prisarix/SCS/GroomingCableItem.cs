/*
 * Wraps one thread of a segment cable as a grooming tree item. It shows read-only cable data in
 * the property grid and lets the user attach the thread to a volume by label. The label is never
 * cached here. Each read and write goes to the shared ScsCableVolumeAttachment, keyed by the cable
 * and this item's Id, so VolumeLabel, IsAttached and Images always reflect the store's current
 * state. The nested converter builds the drop-down of label choices from the grooming provider's
 * structure item. Category groups items by PUE group and, when grouping is enabled, by master
 * shell and bus section.
 */
using JetBrains.Annotations;
using Prisarix.Electrica;
using Prisarix.Kit.Reflection;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.Identity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    [NoteTable(Visible = false, Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.CableTable)]
    public class GroomingCableItem : ItemComposite, IGroomingCableItem, IGroomingItemIdProvider
    {
        #region Поля

        /// <summary>
        /// Shared attachment store. Labels are looked up by the pair (Cable, Id), so several items
        /// of the same cable can hold different volumes.
        /// </summary>
        private readonly ScsCableVolumeAttachment _volumeAttachment;
        /// <summary>
        /// May be null. In that case the label converter offers only the NotAttached choice.
        /// </summary>
        private readonly IGroomingItemProvider _groomingItem;
        /// <summary>
        /// Localized placeholder shown for an unattached thread. VolumeLabel maps it to and from an
        /// empty stored label.
        /// </summary>
        public static readonly string NotAttached = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.VolumeLabelValuesConverterNotAttached.GetLocalizedString();

        #endregion

        #region Конструкторы

        public GroomingCableItem([NotNull] ScsSegmentCable cable, int id, IGroomingItemProvider groomingItem, ScsCableVolumeAttachment volumeAttachment)
        {
            Id = id;
            _volumeAttachment = volumeAttachment;
            Cable = cable;
            _groomingItem = groomingItem;
        }

        #endregion

        #region Свойства

        [PropertyOrder(100)]
        [Property(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.VolumeLabelText)]
        [TypeConverter(typeof(VolumeLabelValuesConverter))]
        public string VolumeLabel
        {
            get
            {
                // A null or empty label from the store is displayed as NotAttached.
                string label = _volumeAttachment.GetVolumeLabel(Cable, Id);
                if (!string.IsNullOrEmpty(label))
                {
                    return label;
                }
                return NotAttached;
            }
            // Picking the NotAttached entry stores an empty string, so the placeholder text itself
            // is not written to the store.
            set => _volumeAttachment.AddAttachment(Cable, value == NotAttached ? string.Empty : value, Id);
        }

        public bool IsAttached
        {
            get
            {
                string label = _volumeAttachment.GetVolumeLabel(Cable, Id);
                // A stored label equal to the NotAttached text is also treated as unattached.
                return !string.IsNullOrEmpty(label) && (label != NotAttached);
            }
        }

        #region PropertyGridSetting

        [PropertyOrder(102)]
        [Property(Text = PlatformLocalizationDictionary.WCDbCableName, ReadOnly = true)]
        public string DbCableName => Cable.Db.DbName;

        [PropertyOrder(103)]
        [Property(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.DbDiameter, ReadOnly = true)]
        public double DbDiameter => Cable.Db.Diameter;

        [PropertyOrder(105)]
        [Property(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.LabelPrp, ReadOnly = true)]
        public string Label => Cable.Label;

        [PropertyOrder(106)]
        [Property(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.MasterNamePrp, ReadOnly = true)]
        public string MasterName => Cable.MasterName;

        [PropertyOrder(107)]
        [Property(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.CableConnectedToSection, ReadOnly = true)]
        public int SectionNumber => Cable.MasterPortShell?.PortList.OfType<ShellBusSection>().FirstOrDefault(s => s.Ports.Contains(Cable.MasterPort))?.SecNum ?? 1;

        #endregion

        [NoteField(Text = ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.AcadDescriptionCable)]
        public ScsSegmentCable Cable { get; }
        #endregion
        /// <summary>
        /// Each item stands for exactly one thread, so this is fixed at 1.
        /// </summary>
        public int CableCount => 1;
        public override string Text
        {
            get
            {
                // For a cable with several threads, a thread suffix derived from Id and the cable
                // count is appended to the label. A single cable keeps its bare label. The
                // diameter is formatted invariantly, so the decimal separator does not follow the
                // current culture.
                string cableLabel = Cable.CableCount > 1 ? Cable.Label + ScsSegmentCableThreadLabelGenerator.GetThreadLabel(Id, Cable.CableCount) : Cable.Label;
                return string.Format(ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.GrooimgCableItemTextCable.GetLocalizedString(), cableLabel, Extensions.DoubleExtensions.ToInvariantString(Cable.Db.Diameter));
            }
        }


        #region GroomingSettingsStorage.Instance.CableGroupingType == 0
        public override string Category
        {
            get
            {
                // Starts from the PUE group's string value. With grouping enabled and a master
                // shell present, a backslash and the shell title are appended. A section suffix
                // holding SectionNumber is added only when the shell has more than one bus
                // section.
                string catStr = EnumManager.GetStringValue(typeof(PueCableGroupEnum), PueGroup);
                if (GroomingSettingsStorage.Instance.CableGroupingType == CableGroupingTypeEnum.NOT_GROUPING)
                {
                    return catStr;
                }
                IFidersShell shell = Cable.MasterPortShell;
                if (shell == null)
                {
                    return catStr;
                }
                catStr += "\\" + shell.TitleName;
                if (shell.PortList.OfType<ShellBusSection>().Count() > 1)
                {
                    catStr += $", {string.Format(ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.GroomingCableItemCategorySection.GetLocalizedString(), SectionNumber)}";
                }
                return catStr;
            }
        }
        #endregion



        /// <summary>
        /// The icon switches to the selected-cable image as soon as the displayed label is anything
        /// other than NotAttached.
        /// </summary>
        public override IEnumerable<Enum> Images => new List<Enum> { VolumeLabel == NotAttached ? Prisarix.ObjectLib.WireCommon.Db.Images.cable_item : Prisarix.ObjectLib.WireCommon.Db.Images.cable_item_select };

        #region idProvider
        public int Id { get; }

        public IGroomingItemId GetGroomingItemId()
        {
            // The identity is built from the cable alone; this item's Id is not passed in.
            return new GroomingCableId(Cable);
        }

        /// <summary>
        /// Set by the caller and read by Category to pick the first level of grouping.
        /// </summary>
        public PueCableGroupEnum PueGroup { get; set; }
        #endregion

        #region NestedClasses


        private sealed class VolumeLabelValuesConverter : ValueListConverter<GroomingCableItem, string>
        {
            /// <summary>
            /// The list always begins with NotAttached. It then adds the label of every volume in
            /// every space of the provider's structure item, and empty labels are filtered out at
            /// the end. Duplicate labels are kept.
            /// </summary>
            protected override List<string> GetValues(GroomingCableItem groomingCableItem)
            {
                var cableVolume = new List<string>();
                IGroomingItemProvider groomingItemProvider = groomingCableItem._groomingItem;
                cableVolume.Add(NotAttached);
                if (groomingItemProvider == null)
                {
                    return cableVolume;
                }
                if (groomingItemProvider.StructItem == null)
                {
                    return cableVolume;
                }
                cableVolume.AddRange(groomingItemProvider.StructItem.GetSpaces().SelectMany(s => s.Volumes).Select(volume => volume.VolumeLabel));
                return cableVolume.Where(l => !string.IsNullOrEmpty(l)).ToList();
            }
        }

        #endregion
    }
}
