/*
 * Holds one plotted function as an editor tree node: its GraphPointItem children are the data
 * points, and its fields set axis, grid, title and line styling. Most setters store the value and
 * raise GraphChange. CreateImage asks the GraphContainer built in the constructor to draw and
 * copies the result into the one GraphImage. MinX and MaxX assume the children are ascending by X,
 * which SortChildren restores by rebuilding Children between BeginSorting and EndSorting.
 * GetValueByAnotherValue runs the same nearest-neighbour linear lookup either over the raw
 * children or, when IsInterpolate is set, over the cached points made by CreateSplineLine.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using Prisarix.Common.Extensions;
using Prisarix.Controls.UI;
using Prisarix.Controls.UI.Localization;
using Prisarix.Extensions;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Image = System.Windows.Controls.Image;

namespace Prisarix.CAE.GraphEditor
{
    /// <summary>
    /// Serializable tree node whose children are the data points; every other field is a display or
    /// lookup setting, and none of them changes the points.
    /// </summary>
    [ItemSerializable]
    public sealed class GraphItem : ItemComposite
    {
        /// <summary>
        /// Имя оси X
        /// </summary>
        private string _nameX = "X";
        /// <summary>
        /// Имя оси Y
        /// </summary>
        private string _nameY = "Y";

        /// <summary>
        /// Размер шрифта оси
        /// </summary>
        private double _textSizeAxis = 100;
        /// <summary>
        /// Шаг сетки по X
        /// </summary>
        private double _stepX = 10;
        /// <summary>
        /// Шаг сетки по Y
        /// </summary>
        private double _stepY = 10;
        /// <summary>
        /// Цвет сетки
        /// </summary>
        private CwColor _gridColor = CwColors.Gray;
        /// <summary>
        /// Толщина линии сетки
        /// </summary>
        private double _thicknessGrid = 1;
        /// <summary>
        /// Размер подписи к сетке
        /// </summary>
        private double _captionSizeGrid = 30;
        /// <summary>
        /// Цвет оси X
        /// </summary>
        private CwColor _colorX = CwColors.Black;
        /// <summary>
        /// Цвет оси Y
        /// </summary>
        private CwColor _colorY = CwColors.Black;
        /// <summary>
        /// Толщина линии оси X
        /// </summary>
        private double _thicknessX = 1;
        /// <summary>
        /// Толщина линии оси Y
        /// </summary>
        private double _thicknessY = 1;
        /// <summary>
        /// Размер шрифта названия графика
        /// </summary>
        private double _textSizeName = 100;
        /// <summary>
        /// Цвет графика
        /// </summary>
        private CwColor _graphColor = CwColors.Blue;
        /// <summary>
        /// Толщина линии графика
        /// </summary>
        private double _graphLineThickness = 1;
        /// <summary>
        /// Цвет точек
        /// </summary>
        private CwColor _pointColor = CwColors.Black;
        /// <summary>
        /// Толщина линии для обозначения точек
        /// </summary>
        private double _pointThickness = 1;

        /// <summary>
        /// Спайновая кривая
        /// </summary>
        private IList<GraphPointItem> _spline;

        /// <summary>
        /// Контейнер с объектами
        /// </summary>
        private readonly GraphContainer _graphContainer;
        /// <summary>
        /// Режим интерполяции по оси x
        /// </summary>
        private ScaleTypes _scaleTypeX;
        /// <summary>
        /// Режим интерполяции по оси у
        /// </summary>
        private ScaleTypes _scaleTypeY;
        
        /// <summary>
        /// Флаг, нужно ли интерполировать график сплайном
        /// </summary>
        private bool _isInterpolate;
        /// <summary>
        /// Устанавливает график по X в ноль, если он не в нем
        /// </summary>
        private bool _xInZero;
        /// <summary>
        /// Устанавливает график по Y в ноль, если он не в нем
        /// </summary>
        private bool _yInZero;

        /// <summary>
        /// Начало координат по X
        /// </summary>
        private double _xBeginValue;
        /// <summary>
        /// Начало координат по Y
        /// </summary>
        private double _yBeginValue;

        /// <summary>
        /// Поле сверху и снизу графика с указанием в процентах
        /// </summary>
        private int _fieldY;
        /// <summary>
        /// Поле справа и слева графика с указанием в процентах
        /// </summary>
        private int _fieldX;

        /// <summary>
        /// Отображаемый текст
        /// </summary>
        public override string Text => Name;

        /// <summary>
        /// A new one-element list is built on each read.
        /// </summary>
        public override IEnumerable<Enum> Images => new List<Enum> { Platform.Images.Graph };

        /// <summary>
        /// Имя оси X
        /// </summary>
        [PropertyOrder(0)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.TextProperty, Category = ControlsUILocalizationDictionary.CategoryAxisProperties, ReadOnly = true)]
        public string NameX
        {
            get => _nameX;
            set
            {
                // Each point's displayed text is built from the parent's axis names, so after the
                // change every child point's Text is assigned to itself through the inherited
                // setter; the stored value does not change. Unlike most setters here, no
                // GraphChange is raised.
                _nameX = value;
                foreach (var graphPointItem in GetChildren<GraphPointItem>())
                {
                    graphPointItem.Text = graphPointItem.Text;
                }
            }
        }

        /// <summary>
        /// Имя оси Y
        /// </summary>
        [PropertyOrder(1)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.TextYProperty, Category = ControlsUILocalizationDictionary.CategoryAxisProperties, ReadOnly = true)]
        public string NameY
        {
            get => _nameY;
            set
            {
                // Same per-point Text refresh as NameX, for the Y axis name, and likewise no
                // GraphChange.
                _nameY = value;
                foreach (var graphPointItem in GetChildren<GraphPointItem>())
                {
                    graphPointItem.Text = graphPointItem.Text;
                }
            }
        }

        /// <summary>
        /// Размер шрифта оси
        /// </summary>
        [PropertyOrder(1)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.TextSizeAxisProperty, Category = ControlsUILocalizationDictionary.CategoryAxisProperties)]
        public double TextSizeAxis
        {
            get => _textSizeAxis;
            set
            {
                // Non-positive values are ignored silently: the old size stays and no GraphChange
                // is raised, so setting 0 or -5 leaves the field at its previous value. The same
                // positive-only guard is used by StepX, StepY, СaptionSizeGrid and TextSizeName.
                if (value > 0)
                {
                    _textSizeAxis = value;
                    OnGraphChange(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Шаг сетки по X
        /// </summary>
        [PropertyOrder(2)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.StepXProperty, Category = ControlsUILocalizationDictionary.CategoryAxisProperties)]
        public double StepX
        {
            get => _stepX;
            set
            {
                // Same positive-only guard as TextSizeAxis; a rejected step raises no event.
                if (value > 0)
                {
                    _stepX = value;
                    OnGraphChange(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Шаг сетки по Y
        /// </summary>
        [PropertyOrder(3)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.StepYProperty, Category = ControlsUILocalizationDictionary.CategoryAxisProperties)]
        public double StepY
        {
            get => _stepY;
            set
            {
                if (value > 0)
                {
                    _stepY = value;
                    OnGraphChange(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Цвет сетки
        /// </summary>
        [PropertyOrder(5)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.GridColorProperty, Category = ControlsUILocalizationDictionary.CategoryAxisProperties)]
        public CwColor GridColor
        {
            get => _gridColor;
            set
            {
                // Colour setters have no guard and raise GraphChange on every assignment, even
                // when the new value equals the old one.
                _gridColor = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Толщина линии сетки
        /// </summary>
        [PropertyOrder(6)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.ThicknessGridProperty, Category = ControlsUILocalizationDictionary.CategoryAxisProperties)]
        public double ThicknessGrid
        {
            get => _thicknessGrid;
            set
            {
                // No range check here, unlike the size and step setters: zero or negative
                // thicknesses are stored and broadcast as they are. ThicknessX, ThicknessY,
                // GraphLineThickness and PointThickness behave the same way.
                _thicknessGrid = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Размер подписи к сетке
        /// </summary>
        [PropertyOrder(7)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.CaptionSizeGridProperty, Category = ControlsUILocalizationDictionary.CategoryAxisProperties)]
        public double СaptionSizeGrid
        {
            get => _captionSizeGrid;
            set
            {
                if (value > 0)
                {
                    _captionSizeGrid = value;
                    OnGraphChange(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Цвет оси X
        /// </summary>
        [PropertyOrder(7)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.ColorXProperty, Category = ControlsUILocalizationDictionary.CategoryAxisProperties)]
        public CwColor ColorX
        {
            get => _colorX;
            set
            {
                _colorX = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Цвет оси Y
        /// </summary>
        [PropertyOrder(8)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.ColorYProperty, Category = ControlsUILocalizationDictionary.CategoryAxisProperties)]
        public CwColor ColorY
        {
            get => _colorY;
            set
            {
                _colorY = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Толщина линии оси X
        /// </summary>
        [PropertyOrder(9)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.ThicknessXProperty, Category = ControlsUILocalizationDictionary.CategoryAxisProperties)]
        public double ThicknessX
        {
            get => _thicknessX;
            set
            {
                _thicknessX = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Толщина линии оси Y
        /// </summary>
        [PropertyOrder(10)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.ThicknessYProperty, Category = ControlsUILocalizationDictionary.CategoryAxisProperties)]
        public double ThicknessY
        {
            get => _thicknessY;
            set
            {
                _thicknessY = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Имя или название графика
        /// </summary>
        [PropertyOrder(0)]
        [ItemPropertySerializable]
        [Property(Text = PlatformLocalizationDictionary.TextProperty, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public override string Name
        {
            get => _name;
            set
            {
                // _name is the base-class field behind Name, and Text returns Name, so
                // OnTextChanged is raised for the displayed label before GraphChange reaches graph
                // listeners.
                _name = value;
                OnTextChanged();
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Размер шрифта названия графика
        /// </summary>
        [PropertyOrder(1)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.TextSizeNameProperty, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public double TextSizeName
        {
            get => _textSizeName;
            set
            {
                if (value > 0)
                {
                    _textSizeName = value;
                    OnGraphChange(EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Выбор режима интерполяции по оси X
        /// </summary>
        [PropertyOrder(1)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.ScaleTypeXProperty, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public ScaleTypes ScaleTypeX
        {
            get => _scaleTypeX;
            set
            {
                // Any ScaleTypes value is stored and broadcast; nothing in this class reads it
                // back besides the getter.
                _scaleTypeX = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Выбор режима интерполяции по оси Y
        /// </summary>
        [PropertyOrder(2)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.ScaleTypeYProperty, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public ScaleTypes ScaleTypeY
        {
            get => _scaleTypeY;
            set
            {
                _scaleTypeY = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Флаг, нужно или нет аппроксимировать графика или нет
        /// </summary>
        [PropertyOrder(3)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.IsInterpolateProperty, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public bool IsInterpolate
        {
            get => _isInterpolate;
            set
            {
                // Toggling this only switches GetValueByAnotherValue between the raw children and
                // _spline. It does not build the spline, so _spline stays whatever
                // CreateSplineLine last produced, or null if it never ran or never got a spline.
                _isInterpolate = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Возвращает минимальное значение X
        /// </summary>
        [PropertyOrder(3)]
        [Property(Text = ControlsUILocalizationDictionary.MinX, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public double MinX
        {
            get
            {
                // With no children every min/max reading is 0.
                if (Children.Count == 0)
                {
                    return 0;
                }

                // Takes the first point instead of scanning. This is the smallest X only while
                // children are sorted ascending by X, which SortChildren restores after each XPrp
                // edit. Example: children with X = 2, 5, 9 give MinX = 2.
                return GetChildren<GraphPointItem>()[0].X;
            }
        }

        /// <summary>
        /// Возвращает минимальное значение Y
        /// </summary>
        [PropertyOrder(4)]
        [Property(Text = ControlsUILocalizationDictionary.MinY, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public double MinY
        {
            get
            {
                if (Children.Count == 0)
                {
                    return 0;
                }
                // Y values are in no particular order, so the whole list is scanned starting from
                // the first point's Y; with Y = 4, -1, 3 the result is -1.
                var points = GetChildren<GraphPointItem>();
                var minY = points[0].Y;
                foreach (var point in points)
                {
                    if (point.Y < minY)
                    {
                        minY = point.Y;
                    }
                }
                return minY;
            }
        }

        /// <summary>
        /// Возвращает максимальное значение X
        /// </summary>
        [PropertyOrder(5)]
        [Property(Text = ControlsUILocalizationDictionary.MaxX, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public double MaxX
        {
            get
            {
                if (Children.Count == 0)
                {
                    return 0;
                }
                var points = GetChildren<GraphPointItem>();
                // ^1 picks the last element; as with MinX this is the largest X only when children
                // are sorted, so X = 2, 5, 9 gives 9.
                return points[^1].X;
            }
        }

        /// <summary>
        /// Возвращает максимальное значение Y
        /// </summary>
        [PropertyOrder(6)]
        [Property(Text = ControlsUILocalizationDictionary.MaxY, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public double MaxY
        {
            get
            {
                if (Children.Count == 0)
                {
                    return 0;
                }
                var points = GetChildren<GraphPointItem>();
                // Linear scan seeded with the first point's Y; with Y = 4, -1, 3 the result is 4.
                var maxY = points[0].Y;
                foreach (var point in points)
                {
                    if (point.Y > maxY)
                    {
                        maxY = point.Y;
                    }
                }
                return maxY;
            }
        }

        /// <summary>
        /// Устанавливает график по X в ноль, если он не в нем
        /// </summary>
        [PropertyOrder(7)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.XInZerro, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public bool XInZero
        {
            get => _xInZero;
            set
            {
                // Stores the flag and raises GraphChange; this class itself does not read it
                // anywhere else.
                _xInZero = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Устанавливает график по Y в ноль, если он не в нем
        /// </summary>
        [PropertyOrder(8)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.YInZerro, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public bool YInZero
        {
            get => _yInZero;
            set
            {
                _yInZero = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Hidden from the property grid by Visible = false, but still serialized and still raising
        /// GraphChange when set from code.
        /// </summary>
        [PropertyOrder(7)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.XBeginValue, Category = ControlsUILocalizationDictionary.CategoryTableProperties, Visible = false)]
        public double XBeginValue
        {
            get => _xBeginValue;
            set
            {
                _xBeginValue = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same hidden but serialized setup as XBeginValue, for the Y origin.
        /// </summary>
        [PropertyOrder(8)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.YBeginValue, Category = ControlsUILocalizationDictionary.CategoryTableProperties, Visible = false)]
        public double YBeginValue
        {
            get => _yBeginValue;
            set
            {
                _yBeginValue = value;
                OnGraphChange(EventArgs.Empty);
            }
        }


        /// <summary>
        /// Поле сверху и снизу графика с указанием в процентах
        /// </summary>
        [PropertyOrder(9)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.TextSizeYProperty, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public int FieldY
        {
            get => _fieldY;
            set
            {
                // Accepted range is 0 to 100 inclusive, read as a percentage; values outside it
                // are dropped without an event, so 101 or -5 leave the old margin in place.
                if (value < 0 || value > 100)
                    return;
                _fieldY = value;
                OnGraphChange(EventArgs.Empty);
            }
        }


        /// <summary>
        /// Поле справа и слева графика с указанием в процентах
        /// </summary>
        [PropertyOrder(10)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.TextSizeXProperty, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public int FieldX
        {
            get => _fieldX;
            set
            {
                // Same inclusive 0 to 100 percentage check as FieldY.
                if (value < 0 || value > 100)
                    return;
                _fieldX = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Цвет графика
        /// </summary>
        [PropertyOrder(11)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.GraphColor, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public CwColor GraphColor
        {
            get => _graphColor;
            set
            {
                _graphColor = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Толщина линии графика
        /// </summary>
        [PropertyOrder(12)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.GraphLineThickness, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public double GraphLineThickness
        {
            get => _graphLineThickness;
            set
            {
                _graphLineThickness = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Цвет точек
        /// </summary>
        [PropertyOrder(12)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.ColorPointText, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public CwColor PointColor
        {
            get => _pointColor;
            set
            {
                _pointColor = value;
                OnGraphChange(EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Толщина линии для обозначения точек
        /// </summary>
        [PropertyOrder(13)]
        [ItemPropertySerializable]
        [Property(Text = ControlsUILocalizationDictionary.PointThicknessText, Category = ControlsUILocalizationDictionary.CategoryTableProperties)]
        public double PointThickness
        {
            get => _pointThickness;
            set
            {
                _pointThickness = value;
                OnGraphChange(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Содержит картинку, которая будет нарисована
        /// </summary>
        public Image GraphImage { get; } = new Image();

        /// <summary>
        /// Конструктор
        /// </summary>
        public GraphItem()
        {
            // Default title; only the field is set, so no text or graph events fire during
            // construction.
            _name = "X(Y)";
            // The container is given this item and is created once, so every CreateImage call
            // draws through the same instance.
            _graphContainer = new GraphContainer(this);
        }

        /// <summary>
        /// Создает картинку в соответствии с переданными параметрами
        /// </summary>
        public void CreateImage()
        {
            // Only the Source of the drawn image is copied, so GraphImage stays the same control
            // for anything already showing it. It shows new content only when this method runs
            // again; raising GraphChange does not call it here.
            GraphImage.Source = _graphContainer.Draw().Source;
        }

        /// <summary>
        /// BeginSorting and EndSorting bracket SortChildren, during which Children is briefly
        /// emptied and refilled.
        /// </summary>
        public event EventHandler EndSorting;

        public event EventHandler BeginSorting;

        public event EventHandler GraphChange;
        /// <summary>
        /// Carries no detail about what changed; every caller in the shown code passes
        /// EventArgs.Empty, so handlers must re-read the whole item.
        /// </summary>
        public void OnGraphChange(EventArgs e)
        {
            GraphChange?.Invoke(this, e);
        }
        public void OnBeginSorting(EventArgs e)
        {
            BeginSorting?.Invoke(this, e);
        }

        public void OnEndSorting(EventArgs e)
        {
            EndSorting?.Invoke(this, e);
        }

        //с помощью сортировки вставками нужно добиться, чтобы точки в графике располагались по возрастанию х-ых

        /// <summary>
        /// Сортировка вставками, которая сортирует все дочерние эелементы графика по Х
        /// </summary>
        public void SortChildren()
        {
            // Listeners are told before Children is touched, because the collection goes empty and
            // refills below.
            OnBeginSorting(EventArgs.Empty);
            var points = GetChildren<GraphPointItem>();
            // Reorders the copied list; GraphPointItem's IComparable compares X only.
            CollectionUtills.InsertionSort(points);
            // Children is emptied and refilled in sorted order so that the tree itself takes the
            // new order; while it is empty, Children.Count is 0 and the min/max properties read 0.
            Children.Clear();
            foreach (var graphPointItem in points)
            {
                Children.Add(graphPointItem);
            }
            OnEndSorting(EventArgs.Empty);
        }

        /// <summary>
        /// Создание точек для спайновой кривой
        /// </summary>
        public void CreateSplineLine()
        {
            // Input is taken in current child order, so after X values change this should follow
            // SortChildren, as XPrp does.
            var points = new PointCollection();
            foreach (var graphPointItem in GetChildren<GraphPointItem>())
            {
                points.Add(new System.Windows.Point(graphPointItem.X, graphPointItem.Y));
            }

            var spline = WpfSplineCreator.CreateSplineLine(points);
            // When the creator returns null the method exits and the previous _spline is kept, not
            // cleared.
            if (spline == null)
                return;
            // Spline samples are wrapped as new GraphPointItem objects so the lookup helpers can
            // run over them; they are never added to Children and have no parent.
            _spline = new List<GraphPointItem>();
            foreach (var point in spline.Points)
            {
                _spline.Add(new GraphPointItem(point.X, point.Y));
            }
        }

        /// <summary>
        /// Finds an X for the given Y by straight-line interpolation between the closest point
        /// above y and a list neighbour of it below y; the points need not be sorted by Y.
        /// </summary>
        private double GetNearestValueOfY(IList<GraphPointItem> points, double y)
        {
            GraphPointItem nextPoint = null, prevPoint = null;
            for (int i = 0; i < points.Count; i++)
            {
                var point = points[i];
                if (point == null)
                    continue;
                // A match within EqualsWithEpsilon returns that point's X at once, so the first
                // matching point in list order wins.
                if (point.Y.EqualsWithEpsilon(y))
                    return point.X;
                // Only points strictly above y can become nextPoint.
                if (point.Y <= y)
                    continue;
                // Keeps the lowest Y above y. A later point with an equal Y replaces the earlier
                // one, because only a strictly larger Y is skipped.
                if (nextPoint != null && point.Y > nextPoint.Y)
                    continue;
                nextPoint = point;
                // Reset for each new candidate, so only a neighbour of the current nextPoint can
                // be used as the lower end.
                prevPoint = null;
                // Only the two list neighbours of nextPoint are tried as the lower end; if both
                // lie below y the following one wins because it is checked last.
                if (i > 0 && points[i - 1].Y < y)
                {
                    prevPoint = points[i - 1];
                }
                if (i + 1 < points.Count && points[i + 1].Y < y)
                {
                    prevPoint = points[i + 1];
                }
            }
            // -1 is returned when no point lies above y.
            if (nextPoint == null)
                return -1;
            // With no neighbour below y, the X of the closest point above is returned unchanged.
            if (prevPoint == null)
            {
                return nextPoint.X;
            }
            // Line through prevPoint and nextPoint solved for X; the denominators are nonzero
            // because nextPoint.Y > y > prevPoint.Y. Example: prev (0,0), next (10,20), y = 5
            // gives 5*10/20 + 0/(-20) = 2.5.
            return y*(nextPoint.X-prevPoint.X)/(nextPoint.Y-prevPoint.Y) + (nextPoint.X * prevPoint.Y - prevPoint.X * nextPoint.Y) / (prevPoint.Y - nextPoint.Y);
        }

        /// <summary>
        /// Same search as GetNearestValueOfY with the axes swapped: it returns a Y for the given X.
        /// </summary>
        private double GetNearestValueOfX(IList<GraphPointItem> points, double x)
        {
            GraphPointItem nextPoint = null, prevPoint = null;
            for (int i = 0; i < points.Count; i++)
            {
                var point = points[i];
                if (point == null)
                    continue;
                if (point.X.EqualsWithEpsilon(x))
                    return point.Y;
                if (point.X <= x)
                    continue;
                if (nextPoint != null && point.X > nextPoint.X)
                    continue;
                // Unlike GetNearestValueOfY, prevPoint is not reset when nextPoint changes, so a
                // neighbour found for an earlier candidate stays if the new candidate has none
                // below x.
                nextPoint = point;
                if (i > 0 && points[i - 1].X < x)
                {
                    prevPoint = points[i - 1];
                }
                if (i + 1 < points.Count && points[i + 1].X < x)
                {
                    prevPoint = points[i + 1];
                }
            }
            if (nextPoint == null)
                return -1;
            if (prevPoint == null)
            {
                return nextPoint.Y;
            }
            // Example: prev (1,2), next (3,6), x = 2 gives 2*4/2 + (6*1 - 2*3)/(1-3) = 4 + 0 = 4,
            // which lies on the line y = 2x.
            return x * (nextPoint.Y - prevPoint.Y) / (nextPoint.X - prevPoint.X) + (nextPoint.Y * prevPoint.X - prevPoint.Y * nextPoint.X) / (prevPoint.X - nextPoint.X);
        }

        /// <summary>
        /// Возвращает значения x или y в зависимости от того, что в данный момент используется
        /// </summary>
        /// <param name="isX">Флаг указывает, используется ли x</param>
        /// <param name="value">Входное значения x или y в зависимости от того, что в данный момент используется</param>
        /// <returns>значения x или y в зависимости от того, что в данный момент используется</returns>
        public double GetValueByAnotherValue(bool isX, double value)
        {
            // Without interpolation the lookup runs on a fresh list copied from the current
            // children.
            if (!IsInterpolate)
            {
                var thisPoints = new List<GraphPointItem>();
                foreach (var graphPointItem in GetChildren<GraphPointItem>())
                {
                    thisPoints.Add(graphPointItem);
                }

                // isX true means value is an X and a Y is returned; false means value is a Y and
                // an X is returned.
                if (!isX)
                {
                    return GetNearestValueOfY(thisPoints, value);
                }
                return GetNearestValueOfX(thisPoints, value);
            }
            // In spline mode a missing spline or one with fewer than two points gives 0, a
            // different fallback from the -1 the helpers return when nothing lies above the value.
            if (_spline == null || _spline.Count < 2)
            {
                return 0;
            }
            if (!isX)
            {
                return GetNearestValueOfY(_spline, value); 
            }
            return GetNearestValueOfX(_spline, value);
        }
    }
}
