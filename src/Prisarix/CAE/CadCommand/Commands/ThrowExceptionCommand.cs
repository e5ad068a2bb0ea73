/*
 * A command allowed outside a project whose Invoke always throws a plain Exception with the
 * message "TestException", so it never completes normally.
 */
using System;
using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadCommand.Commands
{
	[CadCommand]
	[InvokeOutsideProject]
	public sealed class ThrowExceptionCommand : ICadCommand
	{
		#region::Public,IAcadCommand

		public string Group => AcadCommandNames.CWP_TOOLBAR_CMDS;

		public string Name => AcadCommandNames.CW_THROW_EXCEPTION;

		public CadCommandTypeEnum Type => CadCommandTypeEnum.NoSelect;

		public void Invoke()
		{
			throw new Exception("TestException");
		}

		#endregion
	}
}
