namespace Prisarix.SCS {
	using System;
	using Prisarix.Data;
	using Prisarix.Data.UI;
	using Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

	/// <summary>
	/// Селектор DbId для комплектов панелей,
	///  выбирает класс DbSwitchPanelKit
	/// </summary>
	public class ScsSwitchPanelKitDbIdPropSelector : IObjectTypeSelector {
		/// <summary>
		/// Выборает класс объекта, используемый при выборке в таблице DbId.
		/// </summary>
		/// <returns></returns>
		public Type SelectType() {
			// The null-conditional lets this return null when no empty reference exists, instead
			// of throwing.
			return DbSwitchPanelKit.EmptyObjRef?.GetType();
			}
		}
	}
