using Prisarix.Acad.CadCommand;
using Prisarix.Utils;
using System.Windows;

namespace Prisarix.Acad.CadContextMenu.Commands
{
	/// <summary>
	/// GcSettingCommand
	/// </summary>
	[CadCommand]
	[InvokeOutsideProject]
	public sealed class GcSettingCadCommand : ICadCommand
	{
		/// <summary>
		/// Представляет группу, к которой относится команда.
		/// </summary>
		public string Group => "CWP_TOOLBAR_CMDS";

		/// <summary>
		/// Представляет имя команды.
		/// </summary>
		public string Name => "CW_GC_SETTINGS";

		/// <summary>
		/// Представляет тип команды.
		/// </summary>
		public CadCommandTypeEnum Type => CadCommandTypeEnum.ActionType;


		/// <summary>
		/// Показывает, используется ли серверный режим сборки мусора.
		/// </summary>
		public void Invoke()
		{
			// Read at call time; it shows the garbage collection mode the host process started
			// with.
			var status = System.Runtime.GCSettings.IsServerGC;
			// The dialog's return value is not needed and is discarded on purpose.
			_ = MessageBox.Show($"IsServerGC = {status}");
		}
	}
}
