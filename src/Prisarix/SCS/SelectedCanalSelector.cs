using Prisarix.Data.Forms.Design;
using Prisarix.ObjectLib.Core.Canals.CanalService;

namespace Prisarix.SCS
{
	/// <summary>
	/// Реализация выбора лотка из базы или из модели.
	/// </summary>
	public class SelectedCanalSelector : IDbEditorNewObject
	{
		private readonly CanalOptions _canal;

		public SelectedCanalSelector(CanalOptions canal)
		{
			_canal = canal;
		}
		#region Implementation of IDbEditorNewObject

		/// <inheritdoc />
		public object Select()
		{
			// Delegates to the options object passed in; the result is returned unchanged.
			return _canal.SelectedCanalDataObjectSelector();
		}

		#endregion
	}
}
