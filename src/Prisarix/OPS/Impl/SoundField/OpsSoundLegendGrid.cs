/*
 * Draws the legend's colour scale as one column of square cells, one cell per whole decibel level
 * from MinSoundLevel to MaxSoundLevel, each coloured by the resolved sound colour mapper. The
 * level bounds change through validated properties that redraw the column. The owning legend sizes
 * the cells from the height of its text note, so the column matches the printed list of levels.
 * Every change ends in UpdateSoundGrid, which rebuilds the title, positions, tooltips and RGB
 * lists and hands them to the dot-field base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Impl;
using Prisarix.CAE.DotFields;
using Prisarix.Common.Guard;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.SoundMap.Colors;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Images = Prisarix.OPS.OpsImages.OpsImages;

namespace Prisarix.OPS.Impl.SoundField
{
    /// <summary>
    /// Сетка для растровой легенды
    /// </summary>
    [UgoType(5071, Text = ObjectLibOpsLocalizationDictionary.StringOpsVolumeGrid, Version = 3, IsVisibleInUgoEditor = false)]
    public sealed class OpsSoundLegendGrid : AcadDotField, IOpsSoundLegendGrid
    {
        private readonly ISoundColorMapper _colorMapper;

        /// <summary>Версия сущности для сериализации</summary>
        public new const int Version = 3;

        /// <summary>
        /// Начало диапазона звука
        /// </summary>
        [UgoProperty()]
        public int MinSoundLevel { get; set; } = 55;

        /// <summary>
        /// Максимальный уровень
        /// </summary>
        [UgoProperty()]
        public int MaxSoundLevel { get; set; } = 114;

        [UgoProperty()]
        public double CellWidth { get; set; } = 200;

        [UgoProperty()]
        public double CellHeight { get; set; } = 200;

        public OpsSoundLegendGrid(IAcadNet net) : base(net)
        {
            // The mapper is resolved from the platform container at construction. It must also
            // implement IDotFieldColorForAmplitudeProvider, or the cast in UpdateSoundGrid throws.
            _colorMapper = CwPlatform.ResolveNotNull<ISoundColorMapper>();
        }

        public int MinSoundLevelProperty
        {
            get
            {
                return MinSoundLevel;
            }
            set
            {
                // A new minimum must be a level the mapper accepts, stay strictly below the
                // maximum and differ from the current value, so this setter never collapses or
                // inverts the range. Any other value is ignored without a redraw.
                if (_colorMapper.IsValidLevel(value) && value < MaxSoundLevel && value != MinSoundLevel)
                {
                    MinSoundLevel = value;
                    UpdateSoundGrid();
                }
            }
        }

        public int MaxSoundLevelProperty
        {
            get
            {
                return MaxSoundLevel;
            }
            set
            {
                if (_colorMapper.IsValidLevel(value) && value > MinSoundLevel && value != MaxSoundLevel)
                {
                    MaxSoundLevel = value;
                    UpdateSoundGrid();
                }
            }
        }

        /// <summary>
        /// Сформировать уровни
        /// </summary>
        public List<string> Levels
        {
            get
            {
                List<string> lst = new List<string>();

                // The loop is inclusive at both ends, so the default 55..114 yields 60 entries,
                // from "55 - 56" to "114 - 115".
                for (int i = MinSoundLevel; i <= MaxSoundLevel; i++)
                {
                    lst.Add($"{i} - {i + 1}");
                }

                return lst;
            }
        }

        /// <summary>
        /// Уровни в обратном порядке
        /// </summary>
        public List<string> ReversedLevels
        {
            get
            {
                List<string> tmp = Levels;
                // Reversing in place is harmless because Levels builds a new list on each read.
                tmp.Reverse();
                return tmp;
            }
        }

        /// <summary>
        /// Установить высоту по note
        /// </summary>
        public void SetHeightFromNote(AcadAttributeNote note)
        {
            ThrowIf.Argument.IsNull(note, "note");

            Point3d left, right;
            note.GetBoundBox(out left, out right);
            double height = System.Math.Abs(right.Y - left.Y);

            SetHeight(height);
        }

        private void SetHeight(double gridHeight)
        {
            // A zero or negative height, for example from an empty note, leaves the cells
            // unchanged and skips the redraw.
            if (gridHeight <= 0)
            {
                return;
            }

            // GRID: кол-во строк в колоне
            int colSize = System.Math.Abs(MaxSoundLevel - MinSoundLevel) + 1;
            // With the default range and a 600-unit note, colSize is 60 and each cell becomes 10
            // by 10.
            double squareSize = gridHeight / colSize;

            if (squareSize > 0)
            {
                CellWidth = squareSize;
                CellHeight = squareSize;
            }

            UpdateSoundGrid();
        }

        public void UpdateSoundGrid()
        {
            TitleName = $"{LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.StringOpsSoundMapLevel)}: " +
                $"{MinSoundLevel}-{MaxSoundLevel} дБ";

            FieldMode = DotFieldMode.ByColumns;
            DotSize = CellWidth;
            DotHeight = CellHeight;
            BorderVisibility = true;
            var points = new List<Point3d>();
            var tooltps = new List<string>();
            var colors = new List<CwColor>();

            int minLevel = MinSoundLevel;
            int maxLevel = MaxSoundLevel;

            // This branch is reached only when the auto-properties were set directly, bypassing
            // the validated setters. The mapper's full range is then drawn, while the title still
            // shows the stored bounds.
            if (minLevel >= maxLevel)
            {
                minLevel = _colorMapper.MinSoundLevel;
                maxLevel = _colorMapper.MaxSoundLevel;
            }

            double columnHeight = CellHeight;

            // Cells start half a cell above Position and rise by CellHeight per level, so the
            // lowest level sits at the bottom. That is the reverse of the note's highest-first
            // order.
            double yPoint = Position.Y + DotHeight / 2;
            double xPoint = Position.X - DotHeight / 2;

            for (int i = minLevel; i <= maxLevel; i++)
            {
                points.Add(new Point3d(xPoint, yPoint, 0));
                tooltps.Add(i.ToString());
                colors.Add(((IDotFieldColorForAmplitudeProvider)_colorMapper).GetColor(i));
                yPoint += columnHeight;
            }

            SetData(
                points,
                tooltps,
                colors.Select(c => (int)c.R).ToList(),
                colors.Select(c => (int)c.G).ToList(),
                colors.Select(c => (int)c.B).ToList());
        }

        public override Enum Image => Images.SoundMap_Grid;
    }
}
