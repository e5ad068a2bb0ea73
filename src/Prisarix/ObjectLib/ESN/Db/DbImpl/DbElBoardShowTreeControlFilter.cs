/*
 * Declares a sealed filter class, marked with the ShowControlFilter attribute, whose only work is
 * handing typeof(DbElBoard) to the ShowTreeControlFilter base constructor.
 */
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform;
using Prisarix.Data;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit;
using Prisarix.Controls.UI;
using Prisarix.ObjectLib.WireCommon.Db;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
	/// <summary>
	/// Фильтр деталей зависимых от текущей группы
	/// </summary>
	[Prisarix.Data.Forms.CustomControlServices.ShowControlFilter]
	public sealed class DbElBoardShowTreeControlFilter : Prisarix.Data.Forms.CustomControlServices.ShowTreeControlFilter
	{
		/// <summary>
		/// Takes no arguments, so the filter can be created without any setup.
		/// </summary>
		public DbElBoardShowTreeControlFilter()
			: base(typeof(DbElBoard))
		{
		}
	}
}
