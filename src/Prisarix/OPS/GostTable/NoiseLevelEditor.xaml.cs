/*
 * Code-behind for a property-grid editor. A click asks NoiseLevelSelector for a noise level and
 * writes the result into the bound property.
 */
using System.Windows;
using System.Windows.Controls;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;

namespace Prisarix.OPS.GostTable
{
    /// <summary>
    /// Логика редактора уровня шума
    /// </summary>
    public sealed partial class NoiseLevelEditor
    {
        /// <summary>
        /// Создает экземпляр
        /// </summary>
        public NoiseLevelEditor()
        {
            InitializeComponent();
            // Resolved once per editor and reused for every click.
            _selector = CwPlatform.ResolveNotNull<NoiseLevelSelector>();
        }

        private void OnSelectClick(object sender, RoutedEventArgs e)
        {
            // Does nothing unless the editor is bound to a PropertyViewModel.
            if (DataContext is not PropertyViewModel propertyView)
                return;
            // A null result from Select leaves the property value unchanged.
            if (_selector.Select() is double element)
                propertyView.Value = element;
        }

        #region Поля

        /// <summary>
        /// Селектор для выбора
        /// </summary>
        private readonly NoiseLevelSelector _selector;

		#endregion
	}
}
