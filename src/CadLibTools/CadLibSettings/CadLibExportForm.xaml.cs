/*
 * A WPF dialog for export settings. It sets a new CadLibExportFormModel as its data context, links
 * its property grid back to the window, and closes with a true or false dialog result from the OK
 * and Cancel buttons. SelectObject passes an object to the grid for display.
 */
using CadLibTools.BimModel;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Studio.WPF.PropertyGrid;
using System;
using System.Windows;

namespace CadLibTools.CadLibSettings
{
    public sealed partial class CadLibExportForm : Window
    {
        /// <summary>
        /// Throws if the grid field was never assigned, so a missing grid fails here rather than
        /// later inside the grid.
        /// </summary>
        private PropertyGridView Upp => _upp ?? throw new NullReferenceException();

        public CadLibExportForm()
        {
            DataContext = new CadLibExportFormModel();
            InitializeComponent();

            // The grid field is filled only by InitializeComponent, so its parent can be set only
            // after that call.
            _upp.ParentForm = this;
        }


        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        public void SelectObject(object o)
        {
            Upp.Select(o);
        }
    }
}
