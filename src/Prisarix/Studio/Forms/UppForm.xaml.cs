/*
 * WPF window that hosts a property grid tab view for editing one or several objects, with Text
 * mirroring Title. The model is created and set as DataContext before InitializeComponent, so it
 * is in place when the XAML is loaded. OK sets DialogResult to true and closes the window.
 */
using System.ComponentModel;
using System.Windows;
using Prisarix.Kit.Localization;
using Prisarix.Studio.Localization;
using Prisarix.Studio.WPF.PropertyGrid;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Логика взаимодействия для UppForm.xaml
    /// </summary>
    public partial class UppForm
    {
        public UppForm()
        {
            Model = new UppFormModel();
            this.DataContext = Model;

            InitializeComponent();
            
            // _Upp exists only after InitializeComponent, so its parent form is set afterwards.
            _Upp.ParentForm = this;

            ShowInTaskbar = true;
        }

        #region [.public properties.]

        public string Text
        {
            get => Title;
            set => Title = value;
        }

        public PropertyGridTabView Upp => _Upp;

        #endregion

        #region [.event handlers.]

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        #endregion

        #region [.public methods.]

        public void SelectObject(object o)
        {
            _Upp.Select(o);
        }

        public void SelectObjects(object[] o)
        {
            _Upp.SelectObjects(o, null);
        }

        #endregion

        #region [.model.]

        internal UppFormModel Model { get; set; }

        #endregion
    }

    #region [.model.]

    /// <summary>
    /// Raises PropertyChanged only through OnPropertyChanged and declares no properties of its own.
    /// </summary>
    internal class UppFormModel : INotifyPropertyChanged
    {
        #region Члены INotifyPropertyChanged

        public event PropertyChangedEventHandler? PropertyChanged;

        #endregion

        public void OnPropertyChanged(string property)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(property));
        }
    }

    #endregion
}
