/*
 * A window command with the id "_updateSpace" and a localized update caption; it refreshes the
 * graphic provider of a space database object.
 */
using System.Linq;
using Prisarix.Data.Forms.WPF;
using Prisarix.Platform.WindowCommandsCallback;
using Prisarix.Utils;
using Prisarix.Data;
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.Space;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.CadCommand.Commands
{
	[Component]
	public sealed class UpdateSpaceDbCommand : IUpdateSpaceDbCommand
	{
		#region::Public,IWindowCommand

		public string IdName { get; } = "_updateSpace";

		/// <summary>
		/// The caption is localized once, when the instance is created, and is not re-read
		/// afterwards.
		/// </summary>
		public string Text { get; } = PlatformLocalizationDictionary.Обновить.GetLocalizedString();

		#endregion

		#region::Public,IFormsDataWPFCommand

		public void Execute(List<IDataObject> data)
		{
			// Only the first item is used. A null or empty list, a null Object, or an object that
			// is not an IDbSpace all end without any action.
			IDbSpace dbSpace = data?.FirstOrDefault()?.Object as IDbSpace;
			dbSpace?.UpdateGraphicProvider();
		}

		#endregion
	}
}
