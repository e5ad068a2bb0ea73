/*
 * Exposes the sound-map legend's level range as editable properties and keeps its two children in
 * step. The grid child holds the range and the colours, and the attribute note child lists the
 * levels as text. Changing either bound passes the value to the grid, which validates it, and then
 * refreshes the legend. The same refresh runs whenever the children's graphics change. Without a
 * grid child the bounds read as 0 and writes are ignored.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using Images = Prisarix.OPS.OpsImages.OpsImages;

namespace Prisarix.OPS.Impl.SoundField
{
    /// <summary>
    /// Объект, представляющий легенду для шумовой карты
    /// </summary>
    [UgoType(5070, Text = ObjectLibOpsLocalizationDictionary.StringOpsVolumeLegend, Version = 3, IsVisibleInUgoEditor = false)]
    public sealed class OpsSoundLegend : AcadComplex
    {
        /// <summary>Версия для сериализации</summary>
        public new const int Version = 3;

        /// <summary>
        /// Создает объект
        /// </summary>
        /// <param name="net"></param>
        public OpsSoundLegend(IAcadNet net) : base(net)
        {
        }

        [PropertyOrder(100)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.StringMinSoundLevel, Category = PlatformLocalizationDictionary.StringProperties)]
        public int MinSoundLevelProperty
        {
            get
            {
                return ColorGrid?.MinSoundLevel ?? 0;
            }
            set
            {
                // An unchanged value is skipped. Otherwise the grid's own setter decides whether
                // to accept the value, and the legend refreshes either way.
                var dot = ColorGrid;
                if (dot != null && value != dot.MinSoundLevel)
                {
                    dot.MinSoundLevelProperty = value;
                    UpdateColorGrid();
                }
            }
        }

        [PropertyOrder(101)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.StringMaxSoundLevel, Category = PlatformLocalizationDictionary.StringProperties)]
        public int MaxSoundLevelProperty
        {
            get
            {
                return ColorGrid?.MaxSoundLevel ?? 0;
            }
            set
            {
                var dot = ColorGrid;
                if (dot != null && value != dot.MaxSoundLevel)
                {
                    dot.MaxSoundLevelProperty = value;
                    UpdateColorGrid();
                }
            }
        }

        /// <summary>
        /// The child is looked up again on every access rather than cached.
        /// </summary>
        private OpsSoundLegendGrid ColorGrid => GetChild<OpsSoundLegendGrid>();

        /// <summary>
        /// Обновить цвета
        /// </summary>
        public void UpdateColorGrid()
        {
            var grid = GetChild<OpsSoundLegendGrid>();
            var note = GetChild<AcadAttributeNote>();

            // Both children are required. The note text is written first so that its new bounding
            // box drives the grid's cell size in SetHeightFromNote.
            if (grid != null && note != null)
            {
                note.Content = grid.ReversedLevels;
                grid.SetHeightFromNote(note);
            }
        }

        public override void OnChildrenGraphicsChanged()
        {
            UpdateColorGrid();            
        }

        public override Enum Image => Images.SoundMap_Legend;
    }
}
