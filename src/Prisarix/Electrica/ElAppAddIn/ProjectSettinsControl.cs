using System.Windows.Forms;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.Platform;

namespace Prisarix.Electrica.ElAppAddIn
{
	/// <summary>
	/// Панель контейнер из двух панелей - настроек для проекта и панели
	/// назначения настроек для кабельных групп.
	/// </summary>
	public partial class ProjectSettinsControl : UserControl
	{
		public ProjectSettinsControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The manager is accepted but not stored or used.
		/// </summary>
		public void SetManeger(EtAppAddInService manager)
		{
		}

		/// <summary>
		/// settings goes to the right-hand grid and mainSettings to the left-hand grid. Swapping
		/// the arguments swaps which object each grid edits.
		/// </summary>
		internal void SetProjectSettingsObject(object settings, object mainSettings)
		{
			_propertyGridControl.SelectObject(settings);
			_mainPrjSettings.SelectObject(mainSettings);
		}
	}
}
