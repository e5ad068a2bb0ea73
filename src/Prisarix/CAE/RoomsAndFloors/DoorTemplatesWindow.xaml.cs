/*
 * Dialog for editing the door templates held by IRoomContourCreator. Templates are loaded in the
 * constructor, added and removed here, and saved back as one whole list. IsDoorTemplatesChanged is
 * set by any change to the collection, cleared on save, and enables the Save command.
 */
#nullable enable

namespace Prisarix.CAE.RoomsAndFloors
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using Prisarix.Platform;
    using Prisarix.Platform.UI;
    using Prisarix.Utils;

    public sealed partial class DoorTemplatesWindow
    {
        #region  Constructors - Public

        public DoorTemplatesWindow()
        {
            _roomContourCreator = CwPlatform.ResolveNotNull<IRoomContourCreator>();
            var templates = _roomContourCreator.LoadDoorTemplates();
            DoorTemplates = new ObservableCollection<DoorTemplate>(templates);
            // The handler is attached after the collection is filled, so loading does not mark the
            // list as changed.
            DoorTemplates.CollectionChanged += (
                _,
                _) =>
            {
                IsDoorTemplatesChanged = true;
            };
            InitializeComponent();

            // Called after InitializeComponent, which creates the XAML-declared _cancelButton.
            _cancelButton.UnregisterEscInEvviVel();
        }

        #endregion

        #region  Properties - Public

        public ObservableCollection<DoorTemplate> DoorTemplates { get; private set; }

        public DoorTemplate? SelectedDoorTemplate { get; set; }

        #endregion

        #region  Fields - Private

        private readonly IRoomContourCreator _roomContourCreator;

        #endregion

        #region  Properties - Private

        private bool IsDoorTemplatesChanged { get; set; }

        #endregion

        #region  Methods - Private

        private void AddCommand_OnExecuted(object sender,
            ExecutedRoutedEventArgs e)
        {
            // The window is hidden while CreateDoorTemplate runs and reopened with ShowDialog
            // afterwards. A null result adds nothing.
            Hide();

            var doorTemplate = _roomContourCreator.CreateDoorTemplate();

            if (doorTemplate != null)
            {
                DoorTemplates.Add(doorTemplate);
            }

            ShowDialog();
        }

        private void RemoveCommand_OnExecuted(object sender,
            ExecutedRoutedEventArgs e)
        {
            // RemoveCommand_OnCanExecute keeps this from running without a selection.
            DoorTemplates.Remove(SelectedDoorTemplate);
        }

        private void RemoveCommand_OnCanExecute(object sender,
            CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = SelectedDoorTemplate != null;
        }

        private void SaveCommand_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            _roomContourCreator.SaveTemplates(DoorTemplates.ToList());
            IsDoorTemplatesChanged = false;
        }

        private void SaveCommand_OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = IsDoorTemplatesChanged;
        }

        private void CloseCommand_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        #endregion
    }
}
