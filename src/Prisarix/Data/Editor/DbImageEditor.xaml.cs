using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prisarix.Data.Forms.Design;
using Prisarix.Kit.PropertyPage;
using Prisarix.Studio.WPF.PropertyGrid;

namespace Prisarix.Data.Editor
{
    /// <summary>
    /// Редактор изображений
    /// </summary>
    public sealed partial class DbImageEditor
    {
        /// <summary>
        /// Модальный редактор
        /// </summary>
        private readonly IModalEditor _modalEditor = new DataBaseParentEditor();

        /// <summary>
        /// Редактор изображений
        /// </summary>
        public DbImageEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Выполнение команды редактирования значения
        /// </summary>
        /// <param name="sender">Объект вызвавший событие</param>
        /// <param name="executedRoutedEventArgs">Аргументы</param>
        private void OnEditValueCommand(object sender, ExecutedRoutedEventArgs executedRoutedEventArgs)
        {
            // The button passes its DataContext as the command parameter; only a PropertyViewModel
            // is edited. The modal editor gets the value before conversion, and its result becomes
            // the property value.
            if (executedRoutedEventArgs.Parameter is PropertyViewModel propertyViewModel)
                propertyViewModel.Value = _modalEditor.EditValue(propertyViewModel.CustomTypeDescriptor, propertyViewModel.Property, propertyViewModel.NotConvertedValue);
        }
    }
}
