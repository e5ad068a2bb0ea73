namespace Prisarix.SCS {
	using System;
	using Prisarix.Data;
	using Prisarix.ObjectLib.SCS.Db.DbPanels;
	using Prisarix.Data.UI;

	/// <summary>
	/// Селектор DbId параметра <see cref="ScsSwitchSocketPanel.DbIdProp"/>
	///  выбирает класс DbScsSwitchSocketPanel
	/// </summary>
	public class ScsSocetPanelDbIdPropSelector : IObjectTypeSelector {
		/// <summary>
		/// Выборает класс объекта, используемый при выборке в таблице DbId.
		/// </summary>
		/// <returns></returns>
		public Type SelectType() {
			// The selector returns the runtime type of the empty reference, so the DbId table is
			// filtered to exactly that class.
			return DbScsSwitchSocketPanel.EmptyObjRef.GetType();
		}	
	}
}
