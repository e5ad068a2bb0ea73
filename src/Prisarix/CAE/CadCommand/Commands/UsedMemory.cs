/*
 * A command that reports managed heap usage in a message box.
 */
using System;
using Prisarix.Acad.CadCommand;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Utils;

namespace Prisarix.CAE.CadCommand.Commands
{
	[CadCommand]
	[InvokeOutsideProject]
	public sealed class UsedMemory : ICadCommand
	{
		#region::Public,Ctors

		public UsedMemory(IMessageBox messageBox)
		{
			_messageBox = messageBox;
		}

		#endregion


		#region::Public,IAcadCommand

		public string Group => AcadCommandNames.CW_CAE_TOOLBAR_CMDS;

		public string Name => AcadCommandNames.CW_USED_MEM;

		public CadCommandTypeEnum Type => CadCommandTypeEnum.NoSelect;

		public void Invoke()
		{
			// Passing true makes the runtime collect garbage before measuring. The figure
			// therefore counts objects still reachable, at the cost of a blocking collection.
			long totalMemory = GC.GetTotalMemory(true);
			_messageBox.Show("Used managed memory: " + Format.FormatMemory(totalMemory));
		}

		#endregion

		#region::Private,Fields

		private readonly IMessageBox _messageBox;

		#endregion
	}
}
