/*
 * Connects a modal OK/Cancel property grid dialog to the platform for FloorContoursItemObject
 * instances. Show loads the object into the window's grid and opens the window modally through the
 * dialog stack. It marks the object cancelled unless the dialog ends with true. The OK button
 * first asks a self-validating object to validate. If validation fails, it shows the error and
 * keeps the window open, so OK closes the window only after the check passes.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Ui.PropertyGrids
{
    [Component]
    public sealed class FloorContourListPropertyGrid : ICustomPropertyGrid
    {
        public bool SupportObject(object obj)
        {
            return obj is FloorContoursItemObject;
        }

        public void Show(object obj)
        {
            // Objects of any other type are ignored without showing anything.
            if (!(obj is FloorContoursItemObject item)) return;

            var window = new PropertyGridOkCancelWindow();
            
            window.SetData(item);

            var dialogStack = CwPlatform.ResolveNotNull<IDialogStack>();
            // Any result other than true sets IsCancelled. A true result leaves the flag
            // untouched; it is never reset here.
            if (window.ShowDialogOnOwner(dialogStack) != true)
            {
                item.IsCancelled = true;
            }
        }
    }

    public partial class PropertyGridOkCancelWindow : System.Windows.Window
    {
        readonly IMessageBox _messageBox;
        
        object _currentObject;
        public PropertyGridOkCancelWindow()
        {
            _messageBox = Prisarix.CwPlatform.ResolveNotNull<Prisarix.Platform.PlatformIfaces.IMessageBox>();
            
            this.InitializeComponent();
            Upp.ParentForm = this;
        }

        public void SetData(object obj)
        {
            this.Upp.Select(obj);
            // This is the object that OK validates. If SetData was never called it stays null, and
            // OK closes the window without validating.
            _currentObject = obj;
        }

        void OkButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_currentObject is ISelfValidatable selfValidatable)
            {
                if (!selfValidatable.Validate(out var errorMessage))
                {
                    _messageBox.Show(errorMessage, LocalizationManager.Localize(PlatformLocalizationDictionary.Ошибка),
                        MessageBoxButton.Ok);
                    return;
                }
            }
            
            this.DialogResult = true;
            this.Close();
        }

        void CancelButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
