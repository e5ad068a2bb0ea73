using Prisarix.Acad;
using Prisarix.CAE.GUI.TreeWithToolBar;
using Prisarix.Studio.Tree;
using System.Drawing;

namespace Prisarix.CAE.GUI.StructureCompose
{
    /// <summary>
    /// View model for the structure compose tree, pairing the selected tree item with its drawing
    /// object.
    /// </summary>
    public interface IStructureComposeViewModel
    {
        /// <summary>
        /// Иконка ViewModel для отображения в TreeView
        /// </summary>
        Icon Icon { get; }

        /// <summary>
        /// Название ViewModel для отображения в TreeView
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Корень дерева объектов
        /// </summary>
        IItem RootItem { get; }

        /// <summary>
        /// Выбранное значение в TreeView
        /// </summary>
        IItem SelectedItem { get; set; }

        /// <summary>
        /// Выбранный объект в TreeView
        /// </summary>
        IAcadObject SelectedObject { get; }

        /// <summary>
        /// Метод, обновляющий данные в BIM и в объекте, находящемся в SelectedObject
        /// </summary>
        void OnSelectedObjectPropertyChanged();

        /// <summary>
        /// Tree view model with toolbar that hosts the object tree.
        /// </summary>
        TreeWithToolBarViewModel TreeViewModel { get; }

        /// <summary>
        /// Метод, обновляющий корень дерева (реестр объектов) и сохраняющий в бд
        /// </summary>
        void UpdateAndSaveRootObject();
    }
}
