using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Prisarix.CAE.GraphEditor
{
    /// <summary>
    ///     Окно редактора ГХ
    /// </summary>
    public partial class GraphEditorControl : Window
    {
        /// <summary>
        ///     Выбранный узел
        /// </summary>
        private Studio.Tree.ItemComposite _selectedItem;

        /// <summary>
        ///     Флаг, что производится сортировка узлов
        /// </summary>
        private bool _isSorting;

        /// <summary>
        ///     Кэш ГХ
        /// </summary>
        private GraphItem _graphItem;

        /// <summary>
        ///     Контрол для дерева
        /// </summary>
        private Studio.WPF.TreeControl.TreeControl TreeControl => treeControl ?? throw new NullReferenceException();


        /// <summary>
        ///     Кнопка Добавить
        /// </summary>
        private Button AddButton => _addButton ?? throw new NullReferenceException();


        /// <summary>
        ///     Кнопка Удалить
        /// </summary>
        private Button DeleteButton => _deleteButton ?? throw new NullReferenceException();

        /// <summary>
        ///     Битмапа с графиком
        /// </summary>
        private Image Image => image ?? throw new NullReferenceException();

        #region Методы

        /// <summary>
        ///     Конструктор
        /// </summary>
        public GraphEditorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Установить ГХ - класс
        /// </summary>
        /// <param name="graphItem">ГХ</param>
        public void SetGraphItem(GraphItem graphItem)
        {
            _graphItem = graphItem;
        }

        #endregion
        #region Обработчики событий
        #region Окно
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Handlers are attached here and detached in UserControl_Unloaded. Moving this
            // subscription elsewhere must keep the two balanced.
            TreeControl.AddRoot(_graphItem);
            _graphItem.EndSorting += _graphItem_EndSorting;
            _graphItem.BeginSorting += _graphItem_BeginSorting;
            _graphItem.GraphChange += _graphItem_Refresh;
            TreeControl.SelectItem(_graphItem);
            TreeControl.ExpandAll();
            // The existing image is shown first. RefreshGraph then sorts the points and rebuilds
            // it.
            Image.Source = _graphItem.GraphImage.Source;
            RefreshGraph();
        }

        /// <summary>
        ///     Обработчик начала сортировки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _graphItem_BeginSorting(object sender, EventArgs e)
        {
            _isSorting = true;
        }

        /// <summary>
        ///     Обработчик конца сортировки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _graphItem_EndSorting(object sender, EventArgs e)
        {
            _isSorting = false;
            // Sorting changes the tree selection. The choice saved before sorting is restored
            // afterwards.
            TreeControl.SelectItem(_selectedItem);
        }


        /// <summary>
        ///     Обработчик межузлового взаимодействия - обновление изображения ГХ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _graphItem_Refresh(object sender, EventArgs e)
        {
            RefreshGraph();
        }
        /// <summary>
        ///     Обновляет график и всю информацию о ГХ
        /// </summary>
        private void RefreshGraph()
        {
            // Children are sorted before the image is created, so the image is built from the
            // sorted order.
            _graphItem.SortChildren();
            _graphItem.CreateImage();
            Image.Source = _graphItem.GraphImage.Source;
        }
        #endregion
        #region Дерево
        /// <summary>
        ///     Обработчик выбора нового узла
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            var item = TreeControl.SelectedItems.Length == 0 ? null : TreeControl.SelectedItems[0];
            // Selections reported while sorting are passed to the property grid but do not replace
            // the user's saved choice.
            if (!_isSorting)
            {
                _selectedItem = item as Studio.Tree.ItemComposite;
            }
            propertyGrid.Select(item);
            AddButton.IsEnabled = false;
            DeleteButton.IsEnabled = false;
            // Adding is allowed only on the curve node, and deleting only on a point node.
            if (item is GraphItem)
            {
                AddButton.IsEnabled = true;
                return;
            }
            if (item is GraphPointItem)
            {
                DeleteButton.IsEnabled = true;
            }

        }
        #endregion
        #region Кнопки
        /// <summary>
        ///     Обработчик кнопки Удалить
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _deleteButton_Click(object sender, RoutedEventArgs e)
        {
            GraphPointItem gPointItem = TreeControl.SelectedItems.Length == 0 ? null : TreeControl.SelectedItems[0] as GraphPointItem;
            if (gPointItem == null)
            {
                return;
            }
            if (_graphItem != null)
            {
                _graphItem.Children.Remove(gPointItem);
                // With interpolation on, the spline is rebuilt after removal and before redrawing.
                if (_graphItem.IsInterpolate)
                {
                    _graphItem.CreateSplineLine();
                }
            }
            RefreshGraph();
        }


        /// <summary>
        ///     Обработчик кнопки Добавить
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _addButton_Click(object sender, RoutedEventArgs e)
        {
            GraphItem graphItem = TreeControl.SelectedItems.Length == 0 ? null : TreeControl.SelectedItems[0] as GraphItem;
            if (graphItem == null)
            {
                return;
            }
            // The point is added to the item selected in the tree, while the interpolation flag is
            // read from _graphItem.
            graphItem.Children.Add(new GraphPointItem());
            graphItem.SortChildren();
            if (_graphItem.IsInterpolate)
            {
                _graphItem.CreateSplineLine();
            }
            RefreshGraph();
        }
        #endregion
        #endregion
        #region Обработчики closed
        /// <summary>
        ///     Обработчик закрытия окна
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            _graphItem.EndSorting -= _graphItem_EndSorting;
            _graphItem.BeginSorting -= _graphItem_BeginSorting;
            _graphItem.GraphChange -= _graphItem_Refresh;
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
        #region Обработчики других событий

        /// <summary>
        ///     Обработчик включения кнопки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Disabled buttons are shown at half opacity.
            if (sender is Button button)
                button.Opacity = button.IsEnabled ? 1 : 0.5;
        }
        #endregion
    }
}
