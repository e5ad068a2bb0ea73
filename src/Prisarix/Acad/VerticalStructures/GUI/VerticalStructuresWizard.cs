/*
 * WPF window listing the buildings of a net's vertical-structure data as tree roots. Selecting a
 * model object shows its parts in the viewer. Three routed commands act on the first selected
 * VerticalStructuresModelObject: two hand it to the vertical structures service, and rename
 * changes it through its building and then saves modified objects. The net passed to the
 * constructor is kept as DataContext, and rename casts it to AcadNet. Escape or the close button
 * closes the window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Prisarix.Acad.Net;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI;
using Prisarix.Acad.Localization;
using Prisarix.Studio.WPF.TreeControl;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;
using Prisarix.Studio.Forms;
using TreeControl = Prisarix.Studio.WPF.TreeControl.TreeControl;

namespace Prisarix.Acad.VerticalStructures.GUI
{
	/// <summary>
	/// Логика взаимодействия для VerticalStructuresWizard.xaml
	/// </summary>
	public sealed partial class VerticalStructuresWizard
	{
		private readonly IVerticalStructuresService _verticalStructuresService;
		public VerticalStructuresWizard()
		{
			// The service is resolved before InitializeComponent, so it is available to handlers
			// wired up during initialization.
			_verticalStructuresService = CwPlatform.ResolveNotNull<IVerticalStructuresService>();
			InitializeComponent();
		}

		public VerticalStructuresWizard(IAcadNet net) : this()
		{
			// Rename later casts DataContext to AcadNet, so this net has to be an AcadNet for
			// renaming to save.
			DataContext = net;
			foreach (VerticalStructuresBuilding b in net.ModelVerticalStructData.VerticalStructuresBuildings)
			{
				TreeControl.AddRoot(b);
			}
			TreeControl.ExpandAll();
			EvviVelEscUnregistrator.UnregisterEscInEvviVel(_closeButton);
		}

		/// <summary>
		/// Takes the first selected item of the model-object type; it is null when nothing matching
		/// is selected or the tree is not created.
		/// </summary>
		private VerticalStructuresModelObject? SelectedVerticalStructure => 
			_treeControl?.SelectedItems.OfType<VerticalStructuresModelObject>().FirstOrDefault();

		/// <summary>
		/// Throws when the named template part is missing instead of returning null.
		/// </summary>
		private TreeControl TreeControl => _treeControl ?? throw new NullReferenceException();
		private System.Windows.Controls.ItemsControl VerticalStructureViewer =>
			_verticalStructureViewer ?? throw new NullReferenceException();

		private void TreeControlOnSelectionChanged(object sender, EventArgs e)
		{
			VerticalStructuresModelObject? item = SelectedVerticalStructure;
			// A null selection sets ItemsSource to null, which clears the parts list.
			VerticalStructureViewer.ItemsSource = item?.Parts;
		}

		public static RoutedCommand ShowOnPlanSinglePartCommand { get; } = new RoutedCommand();
		public static RoutedCommand RenameStandCommand { get; } = new RoutedCommand();
		public static RoutedCommand ShowStandPropertiesCommand { get; } = new RoutedCommand();

		private void CloseButtonClick(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void ShowOnPlanSinglePartCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (SelectedVerticalStructure == null)
			{
				return;
			}
			_verticalStructuresService.ShowSinglePartOnPlan(SelectedVerticalStructure, this);
		}

		private void ShowOnPlanSinglePart_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Enabled only for a selected structure whose SinglePart is true.
			e.CanExecute = SelectedVerticalStructure is {SinglePart: true};
		}

		private void RenameStandCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			VerticalStructuresModelObject? stand = SelectedVerticalStructure;
			// Depends on RenameStand_CanExecute having ensured that a stand is selected.
			var dlg = new SimpleInputDialog(stand.Text, CadToolwareLocalizationDictionary.ВведитеНовоеИмяСтояка.GetLocalizedString())
			          {
				          Owner = this
			          };
			dlg.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
			string oldKeyValue = stand.Text;
			if (dlg.DialogResult == true)
			{
				// Only a stand whose parent is a building is re-keyed, but modified objects are
				// saved either way once the dialog is accepted.
				if (stand.Parent is VerticalStructuresBuilding building)
				{
					building.RenameModelObject(stand, oldKeyValue, dlg.Result);
				}
				((AcadNet) DataContext).ModelObjects.SaveMeModifiedObjects();
			}
		}

		private void RenameStand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = SelectedVerticalStructure != null;
		}

		private void ShowStandProperties_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = SelectedVerticalStructure != null;
		}

		private void ShowStandPropertiesCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			if (SelectedVerticalStructure == null)
			{
				return;
			}
			
			_verticalStructuresService.ShowStandProperties(SelectedVerticalStructure);
		}

		/// <summary>
		/// Resolves the service on each access and exposes its view factory.
		/// </summary>
		public static IVerticalStructureModelObjectViewFactory ModelObjectViewWrapperFactory =>
			CwPlatform.ResolveNotNull<IVerticalStructuresService>().ModelObjectViewWrapperFactory;

		private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
		{
			if (sender is not System.Windows.Controls.ToolBar toolBar)
			{
				return;
			}
			// Hides the toolbar's overflow area and removes the main border's margin, if the
			// template has these parts.
			if (toolBar.Template.FindName("OverflowGrid", toolBar) is FrameworkElement overflowGrid)
			{
				overflowGrid.Visibility = Visibility.Collapsed;
			}
			if (toolBar.Template.FindName("MainPanelBorder", toolBar) is FrameworkElement mainPanelBorder)
			{
				mainPanelBorder.Margin = new Thickness();
			}
		}

		private void VerticalStructuresWizard_OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e is {Key: Key.Escape})
			{
				Close();
			}
		}
	}
}
