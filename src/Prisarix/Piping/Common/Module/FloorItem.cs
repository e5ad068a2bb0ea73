/*
 * Tree node for one floor that wraps a TbFloorContour and holds StandPipeItem children. It starts
 * checked and shows the floor number as its text. GetSameStandPipeItem finds the child stand pipe
 * that matches one from another floor: same SystemId within 200 units of floor position,
 * preferring an equal Label, then the nearest. UncheckIfAllChildrenUnchecked clears the floor's
 * mark once no stand pipe child is checked.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Module
{
    /// <summary>
    /// Сущность, описывающая этаж.
    /// </summary>
    public sealed class FloorItem : ItemComposite
    {
        #region Конструкторы

        /// <summary>
        /// IsChecked is set directly here, so no property change is raised during construction,
        /// unlike SetChecked.
        /// </summary>
        public FloorItem(TbFloorContour floorContour)
        {
            Guard.ThrowIf.Argument.IsNull(floorContour, nameof(floorContour));
            FloorContour = floorContour;
            IsChecked = true;
        }

        #endregion Конструкторы

        #region Переопределения ItemBase

        public override bool IsCheckable { get { return true; } }

        public override bool IsCategoryCheckable { get { return true; } }

        #endregion Переопределения ItemBase

        #region Свойства

        /// <summary>
        /// Уточняющее поле для Index'а моделированной стояки в пределах этажа
        /// </summary>
        internal TbFloorMarker FloorMarker { get; set; }

        public TbFloorContour FloorContour { get; }

        #endregion Свойства

        #region Переопределения ItemComposite

        /// <summary>
        /// Наименование.
        /// </summary>
        public override string Text =>
            string.Format(PipingCommonLocalizationDictionary.Этаж__0_0.GetLocalizedString(),
                FloorContour.RoomFloor);

        public override IEnumerable<System.Enum> Images
            => new List<System.Enum>() {Common.Images.Floor};

        #endregion Переопределения ItemComposite

        /// <summary>
        /// Example: the original has SystemId 5 and Label A. Candidates with system 5 lie at 150
        /// (label B), 190 (label A) and 250, and one with system 6 lies at 10. The one at 250
        /// exceeds the inclusive 200 limit and system 6 is excluded. The label filter keeps only
        /// the one at 190, which is returned even though 150 is closer.
        /// </summary>
        public StandPipeItem GetSameStandPipeItem(StandPipeItem origStandPipe)
        {
            var suitedStandPipes = Children.OfType<StandPipeItem>()
                .Where(standPipe =>
                    standPipe.StandPipe.SystemId == origStandPipe.StandPipe.SystemId &&
                    (standPipe.FloorPosition - origStandPipe.FloorPosition).Length() <= 200).ToList();
            if (suitedStandPipes.Count == 0) return null;

            return GetBestSuitedStandPipe(origStandPipe, suitedStandPipes);
        }

        private StandPipeItem GetBestSuitedStandPipe(StandPipeItem origStandPipe,
            List<StandPipeItem> suitedStandPipes)
        {
            // If no candidate shares the original's label, every candidate from the system and
            // distance filter is considered.
            var bestStandPipes = suitedStandPipes.Where(suitedStandPipe => suitedStandPipe.StandPipe.Label == origStandPipe.StandPipe.Label).ToList();
            return GetClosestStandPipe(origStandPipe, bestStandPipes.Count > 0
                ? bestStandPipes
                : suitedStandPipes);
        }

        private StandPipeItem GetClosestStandPipe(StandPipeItem origStandPipe,
            IEnumerable<StandPipeItem> suitedStandPipes)
        {
            // Starting from MaxValue makes the first candidate win. The strict comparison keeps
            // the earlier of two equally distant stand pipes, and an empty sequence yields null.
            var distance = double.MaxValue;
            StandPipeItem resultStandPipe = null;
            foreach (var standPipe in suitedStandPipes)
            {
                var currentDistance = (standPipe.FloorPosition - origStandPipe.FloorPosition).Length();
                if (currentDistance < distance)
                {
                    distance = currentDistance;
                    resultStandPipe = standPipe;
                }
            }

            return resultStandPipe;
        }

        #region Пользовательские методы

        /// <summary>
        /// The change is announced by the literal name "IsChecked" so that bound views refresh.
        /// </summary>
        internal void SetChecked()
        {
            IsChecked = true;
            InvokePropertyChanged("IsChecked");
        }

        private void SetUnchecked()
        {
            IsChecked = false;
            InvokePropertyChanged("IsChecked");
        }

        public void UncheckIfAllChildrenUnchecked()
        {
            // The fold ORs the children's flags, and a null IsChecked counts as unchecked. With no
            // stand pipe children the result is false, so the floor is unchecked. This method only
            // ever unchecks.
            var check = GetChildren<StandPipeItem>().Aggregate(false, (current, child) => (child.IsChecked ?? false) || current);
            if (!check)
            {
                SetUnchecked();
            }
        }

        #endregion Пользовательские методы
    }
}
