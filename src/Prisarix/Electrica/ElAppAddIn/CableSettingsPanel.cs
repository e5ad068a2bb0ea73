using System.Windows.Forms;
using Prisarix.CAE.Localization;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;

namespace Prisarix.Electrica.ElAppAddIn
{
	/// <summary>
	/// Панель настроек кабелей проекта: параметры кабелей, настройки раскладки и маркировка, каждая
	/// на своей вкладке в своей таблице свойств.
	/// </summary>
	public class CableSettingsPanel : UserControl
	{
		private readonly TabControl _tabControl;
		private readonly PropertyGridControl _cableSettingsGrid;
		private readonly PropertyGridControl _cableGroomSettingsGrid;
		private readonly PropertyGridControl _cableMarkSettingsGrid;

		public CableSettingsPanel()
		{
			_cableSettingsGrid = new PropertyGridControl { Dock = DockStyle.Fill, Name = "_cableSettingsGrid" };
			_cableGroomSettingsGrid = new PropertyGridControl { Dock = DockStyle.Fill, Name = "_cableGroomSettingsGrid" };
			_cableMarkSettingsGrid = new PropertyGridControl { Dock = DockStyle.Fill, Name = "_cableMarkSettingsGrid" };

			_tabControl = new TabControl { Dock = DockStyle.Fill, Name = "_tabControl" };
			_tabControl.TabPages.Add(CreatePage(ElectricaCoreLocalizationDictionary.ПараметрыКабелей.GetLocalizedString(), _cableSettingsGrid));
			_tabControl.TabPages.Add(CreatePage(CaeProjectLocalizationDictionary.CableGrooveSettings.GetLocalizedString(), _cableGroomSettingsGrid));
			_tabControl.TabPages.Add(CreatePage(ElectricaCoreLocalizationDictionary.МаркировкаКабелей.GetLocalizedString(), _cableMarkSettingsGrid));

			SuspendLayout();
			Controls.Add(_tabControl);
			Name = "CableSettingsPanel";
			Size = new System.Drawing.Size(635, 351);
			ResumeLayout(false);
		}

		/// <summary>
		/// Each object goes to the grid of its own tab and is edited in place there.
		/// </summary>
		public void SetCableSettingsObject(object cableSettings, object cableGroomSettings, object cableMarkSettings)
		{
			_cableSettingsGrid.SelectObject(cableSettings);
			_cableGroomSettingsGrid.SelectObject(cableGroomSettings);
			_cableMarkSettingsGrid.SelectObject(cableMarkSettings);
		}

		private static TabPage CreatePage(string text, Control content)
		{
			var page = new TabPage(text);
			page.Controls.Add(content);
			return page;
		}
	}
}
