/*
 * Represents one (X, Y) data point held as a child of a GraphItem and ordered against other points
 * by X alone. Editing X through XPrp makes the parent re-sort, rebuild its spline and raise
 * GraphChange, and editing Y does the same without the re-sort. Setting X directly only raises
 * OnTextChanged. Its displayed text combines the parent's axis names with the coordinates.
 */
using System;
using System.Collections.Generic;
using Prisarix.Controls.UI;
using Prisarix.Controls.UI.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.GraphEditor
{
    /// <summary>
    /// Точка графика
    /// </summary>
    [ItemSerializable]
    public class GraphPointItem : ItemComposite, IComparable<GraphPointItem>
    {
        /// <summary>
        /// Значение аргумента
        /// </summary>
        private double _x;
        /// <summary>
        /// Значение функции
        /// </summary>
        private double _y;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public GraphPointItem()
        {
        }

        /// <summary>
        /// Used by GraphItem.CreateSplineLine for spline samples; fields are set directly, so no
        /// text or parent notifications fire.
        /// </summary>
        public GraphPointItem(double x, double y)
        {
            _x = x;
            _y = y;
        }

        /// <summary>
        /// Текущeе значениe аргумента
        /// </summary>
        [ItemPropertySerializable]
        public double X
        {
            get => _x;
            set
            {
                // Plain setter: no sorting, spline rebuild or GraphChange, so the parent is not
                // touched.
                _x = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// Текущее значение аргумента
        /// </summary>
        [PropertyOrder(0)]
        [Property(Text = "X", Category = ControlsUILocalizationDictionary.CategoryPoint)]
        public double XPrp
        {
            get => X;
            set
            {
                X = value;
                // Order matters: the parent is re-sorted before the spline is built, because
                // CreateSplineLine reads points in child order.
                var parent = Parent as GraphItem;
                parent.SortChildren();
                parent.CreateSplineLine();
                parent.OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Текущeе значениe
        /// </summary>
        [PropertyOrder(1)]
        [ItemPropertySerializable]
        [Property(Text = "Y", Category = ControlsUILocalizationDictionary.CategoryPoint)]
        public double Y
        {
            get => _y;
            set
            {
                _y = value;
                OnTextChanged();
                // No re-sort is needed here, since children are ordered by X only.
                var parent = Parent as GraphItem;
                parent.CreateSplineLine();
                parent.OnGraphChange(EventArgs.Empty);
            }
        }

        public int CompareTo(GraphPointItem other)
        {
           // Compares X alone, so points with equal X but different Y compare as equal.
           return X.CompareTo(other.X);
        }

        /// <summary>
        /// Отображаемый текст
        /// </summary>
        public override string Text
        {
            get
            {
                var parent = Parent as GraphItem;
                // Reads the axis names from the parent on every call; with default names a point
                // (1.5, 3) shows as "(X; Y) (1.5; 3)".
                return $"({parent.NameX}; {parent.NameY}) ({X}; {Y})";
            }
        }

        public override IEnumerable<Enum> Images => new List<Enum> { Platform.Images.Point };
    }
}
