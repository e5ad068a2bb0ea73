/*
 * WPF window code-behind that builds an IfcTypesEditorViewModel from the catalog, mapper and
 * persistence, uses it as DataContext, and asks it to save when the window closes.
 */
using System;
using System.Windows;
using Prisarix.CAE.Project.Ifc.Interfaces;

namespace Prisarix.CAE.Project.Ifc
{
	/// <summary>
	/// Interaction logic for IfcTypesEditor.xaml
	/// </summary>
	public sealed partial class IfcTypesEditor : Window
	{
		public IfcTypesEditor()
		{
			InitializeComponent();
		}

		public IfcTypesEditor(IIfcProductInfosCatalog catalog, IIfcUserDescriptionsMapper mapper, IIfcUserTypesPersistence persistence)
		{
			InitializeComponent();

			DataContext = new IfcTypesEditorViewModel(catalog, mapper, persistence);
		}

		/// <summary>
		/// With the parameterless constructor DataContext stays null, so the null-conditional call
		/// saves nothing.
		/// </summary>
		private void IfcTypesEditor_OnClosed(object sender, EventArgs e)
		{
			((IfcTypesEditorViewModel)DataContext)?.Save();
		}
	}
}
