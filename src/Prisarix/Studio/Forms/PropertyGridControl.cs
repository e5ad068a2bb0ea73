using Prisarix.Reflection;
using Prisarix.Studio.WPF.PropertyGrid;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Управляющий элемент обозревателя свойств.
    /// </summary>
    public class PropertyGridControl : UserControl, IPropertyGridControl
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public PropertyGridControl()
        {
            // InitializeComponent creates PropertyGrid and hosts it in an ElementHost; every
            // member below forwards to that WPF view.
            InitializeComponent();
        }

    #region IPropertyGridControl

        /// <summary>
        /// Обозреватель свойств.
        /// </summary>
        public PropertyGridView PropertyGrid { get; private set; }

        /// <summary>
        /// Возвращает или устанавливает признак видимости панели инструментов.
        /// </summary>
        public bool ShowToolStrip
        {
            // Maps onto the view's ShowToolbar.
            get
            {
                return PropertyGrid.ShowToolbar;
            }
            set
            {
                PropertyGrid.ShowToolbar = value;
            }
        }

        /// <summary>
        /// Возвращает или устанавливает массив отображаемых объектов.
        /// </summary>
        public object[] SelectedObjects 
        { 
            get 
            {
                return [];
            }
            set 
            {
                PropertyGrid.SelectObjects(value);
            }
        }

        /// <summary>
        /// Возвращает признак запрета редактирования.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return PropertyGrid.IsReadOnly;
            }
            set
            {
                PropertyGrid.IsReadOnly = value;
            }
        }

        /// <summary>
        /// Возвращает признак видимости окна помощи по свойствам.
        /// </summary>
        public bool HelpVisible
        {
            get
            {
                // Maps onto the view's ShowDescription, the property description pane.
                return PropertyGrid.ShowDescription;
            }
            set
            {
                PropertyGrid.ShowDescription = value;
            }
        }

        /// <summary>
        /// Возвращает выбранный объект.
        /// </summary>
        public object Selection 
        {
            get
            {
                // When the view wraps its target in an ObjectTypeDescriptor, the wrapped object is
                // returned; any other selection, including null, is returned as is.
                if (((IPropertyGridControl)PropertyGrid).SelectedObject is ObjectTypeDescriptor objectTypeDescriptor)
                {
                    return objectTypeDescriptor.Object;
                }
                return ((IPropertyGridControl)PropertyGrid).SelectedObject;
            }
        }

        /// <summary>
        /// Отображает коллекцию объектов.
        /// </summary>
        /// <param name="obj">Коллекция объектов.</param>
        public void SelectObjects(object[] obj)
        {
            PropertyGrid.SelectObjects(obj);
        }

        /// <summary>
        /// Отображает коллекцию объектов.
        /// </summary>
        /// <param name="obj">Коллекция объектов.</param>
        /// <param name="typeDescriptor">Тип дескриптора.</param>
        public void SelectObjects(object[] obj, Type typeDescriptor)
        {
            // Lets the caller choose the descriptor type used to present the objects.
            PropertyGrid.SelectObjects(obj, typeDescriptor);
        }

        /// <summary>
        /// Проиходит при изменении значения свойства.
        /// </summary>
        public event PropertyGridValueChangedEventHandler PropertyValueChanged
        {
            add
            {
                // Subscriptions go straight to the inner view; this control keeps no handler list
                // of its own.
                PropertyGrid.PropertyValueChanged += value;
            }

            remove
            {
                PropertyGrid.PropertyValueChanged -= value;
            }
        }

        /// <summary>
        /// Возвращает или устанавливает отображаемый объект.
        /// </summary>
        public object SelectedObject 
        {
            get
            {
                // Unlike Selection, this returns what the view holds, which may still be an
                // ObjectTypeDescriptor wrapper.
                return ((IPropertyGridControl)PropertyGrid).SelectedObject;
            }
            set
            {
                ((IPropertyGridControl)PropertyGrid).SelectedObject = value;
            }
        }

        /// <summary>
        /// Обновляет обозреватель свойств.
        /// </summary>
        public void RefreshPropertyGrid()
        {
            PropertyGrid.RefreshPropertyGrid();
        }

        /// <summary>
        /// Отображает объект.
        /// </summary>
        /// <param name="itemObject">Объект.</param>
        public void SelectObject(IItemObject itemObject)
        {
            ((IPropertyGridControl)PropertyGrid).SelectObject(itemObject);
        }

        /// <summary>
        /// Возвращает выбранный в обозревателе дескриптор свойства.
        /// </summary>
        public PropertyDescriptor? SelectedPropertyDescriptor => PropertyGrid.SelectedPropertyDescriptor;

        /// <summary>
        /// Возвращает или устанавливает текущую форму.
        /// </summary>
        public object? ParentForm { get => PropertyGrid.ParentForm; set => PropertyGrid.ParentForm = value; }
        #endregion


        #region IPropertyGridControlEx

        /// <summary>
        /// Отображает объект.
        /// </summary>
        /// <param name="obj">Объект.</param>
        public void SelectObject(object obj)
        {
            // This overload calls the view's Select rather than the path used by
            // SelectObject(IItemObject); the static type of the argument decides which one runs.
            PropertyGrid.Select(obj);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Необходимая переменная конструктора.
        /// </summary>
        private IContainer? components;

        /// <summary>
        /// Контейнер для размещения обозревателя свойств.
        /// </summary>
        private ElementHost elementHost1;

        /// <summary>
        /// Освобождает все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            // The ElementHost sits in Controls, so base.Dispose disposes it; components is
            // disposed only when set.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Обязательный метод для поддержки конструктора.
        /// </summary>
        private void InitializeComponent()
        {
            elementHost1 = new ElementHost();
            PropertyGrid = new PropertyGridView();
            SuspendLayout();
            // 
            // elementHost1
            // 
            elementHost1.Dock = DockStyle.Fill;
            elementHost1.Location = new System.Drawing.Point(0, 0);
            elementHost1.Name = "elementHost1";
            elementHost1.Size = new System.Drawing.Size(150, 150);
            elementHost1.TabIndex = 0;
            elementHost1.Text = "elementHost1";
            elementHost1.Child = PropertyGrid;
            // 
            // PropertyGridControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(elementHost1);
            Name = "PropertyGridControl";
            ResumeLayout(false);
        }

        #endregion
    }
}
