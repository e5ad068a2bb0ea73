/*
 * Supplies the front-view block names offered for a panel's BlockName. They come from the static
 * ShellPanelViewManager, keyed by the panel's BlockFileName. Subclasses can override GetViews to
 * supply another list.
 */
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
	/// <summary>
	/// Конвертер списков возможных значений с текущей панли
	/// </summary>
	public class ViewValuesConverter : ValueListConverter<IDbScsPanel, string>
	{
		protected override List<string> GetValues(IDbScsPanel scePanel)
		{
			// A null manager gives an empty list, so GetViews only runs once a manager is set.
			return DbScsPanel.ShellPanelViewManager == null ? new List<string>() : GetViews(scePanel);
		}

		protected virtual List<string> GetViews(IDbScsPanel scePanel)
		{
			// Different file names give different view lists, which is why changing BlockFileName
			// clears BlockName.
			return DbScsPanel.ShellPanelViewManager.GetFrontViews(scePanel.BlockFileName);
		}
	}
}
