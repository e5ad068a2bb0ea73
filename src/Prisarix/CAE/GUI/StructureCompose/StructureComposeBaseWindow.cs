/*
 * Base for structure-compose windows, holding the view model from subclasses plus a settable
 * after-close callback and ShowAgain flag.
 */
using System.Windows;

namespace Prisarix.CAE.GUI.StructureCompose
{
    public abstract class StructureComposeBaseWindow : Window
    {
        protected StructureComposeBaseWindow(IStructureComposeViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public IStructureComposeViewModel ViewModel { get; }

        public AfterCloseAction OnAfterCloseAction { get; set; }

        public bool ShowAgain { get; set; }

        public delegate void AfterCloseAction(StructureComposeBaseWindow window);
    }
}
