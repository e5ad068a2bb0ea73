using Prisarix.Studio.Tree;
using Studio.Kit.FormsToWpf;
using System;
using System.Collections.Generic;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Элемент управления для отображения дерева.
    /// </summary>
    public class TreeControl : FormsToWpfTreeControl
    {
        #region Behavior Style Property

        /// <summary>
        /// Возвращает или устанавливает признак того, что при перезахождении курсора мыши показывается всплывающая подсказка.
        /// </summary>
        public bool ShowNodeToolTips { get; set; }

        #endregion


        /// <summary>
        /// Возвращает или устанавливает сортировку.
        /// </summary>
        public WPF.TreeControl.SortOrder Sorting
        {
            // Unlike ShowNodeToolTips, which is only stored here, this and the members below
            // forward to the inner TreeControl and keep no state of their own.
            get => TreeControl.Sorting;
            set => TreeControl.Sorting = value;
        }


        /// <summary>
        /// Событие проиходит после отправления команды на отметку элемента.
        /// </summary>
        public event EventHandler<EventArgs> AfterCheck
        {
            // Handlers are attached to the inner tree's AfterCheck, not to this control.
            add => TreeControl.AfterCheck += value;
            remove => TreeControl.AfterCheck -= value;
        }


        /// <summary>
        /// Возвращает или устанавливает признак отображения чекбокса.
        /// </summary>
        public bool CheckBoxes
        {
            get => TreeControl.CheckBoxes;
            set => TreeControl.CheckBoxes = value;
        }


        #region Methods
        /// <summary>
        /// Расширяет корень.
        /// </summary>
        public void ExpandRoot()
        {
            TreeControl.ExpandRoot();
        }
        /// <summary>
        /// Расширяет определенный уровень дерева.
        /// </summary>
        /// <param name="level">Уровень.</param>
        public void ExpandLevel(int level)
        {
            // No range check is made here; the level goes to the inner tree as given.
            TreeControl.ExpandLevel(level);
        }


        /// <summary>
        /// Раскрывает выбранные элементы.
        /// </summary>
        public void ExpandSelected()
        {
            TreeControl.ExpandSelected();
        }

        /// <summary>
        /// Устанавливает свернутые элементы.
        /// </summary>
        /// <param name="collapsedItems">Путь к свернутым элементам.</param>
        public void SetCollapsedItems(IReadOnlyList<string> collapsedItems)
        {
            // Each entry is a path to an item that should appear collapsed.
            TreeControl.SetCollapsedItems(collapsedItems);
        }

        /// <summary>
        /// Возвращает признак того, что на дереве содержатся видимые корни.
        /// </summary>
        public bool HasVisibleRoots => TreeControl.HasVisibleRoots;


        #endregion
    }
}
