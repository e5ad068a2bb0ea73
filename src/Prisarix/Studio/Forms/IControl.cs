using Prisarix.Studio.Tree;
using System;
using System.ComponentModel;
using System.Drawing;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// A UI element that is also a tree item and raises property change notifications.
    /// </summary>
    public interface IControl : IItem, ICategoryProvider, INotifyPropertyChanged
    {
        IControlComposite ParentControl { get; set; }
        Point Location { get; set; }
        System.Drawing.Size Size { get; set; }
        bool Enabled { get; set; }
        bool Visible { get; set; }

        void Show();
        void Hide();

        event EventHandler Click;
        /// <summary>
        /// Возвращает или задаёт иконку для отображения слева от элемента
        /// при размещении элемента в меню или на панели инструментов.
        /// Если свойство Image не задано, может использоваться
        /// иконка, соответствующая значению свойства Checked.
        /// </summary>
        System.Enum Image { get; set; }
    }
}
