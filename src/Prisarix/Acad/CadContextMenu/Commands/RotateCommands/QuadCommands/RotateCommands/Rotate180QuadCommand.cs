/*
 * Half-turn command: Math.PI radians (180 degrees) about the (0, 0, -1) axis, for POSTAMENT, UNIT
 * and BOARD objects. The base class performs the support check and the rotation.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.Platform.Localization;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands.QuadCommands.RotateCommands
{
	[RotateCommandsQuadGroup]
	public sealed class Rotate180QuadCommand : BaseRotateQuadCommand
	{
		/// <summary>
		/// A new list is built on each read.
		/// </summary>
		public override List<WiseObjectType> SupportedTypes => new()
		{
			WiseObjectType.POSTAMENT, WiseObjectType.UNIT, WiseObjectType.BOARD,
		};
		public override double Angle => Math.PI;
		public override Point3d RotAxe => new(0, 0, -1);
		public override string Name => "CW_ROT_180";
		public override string Label => CadToolwareLocalizationDictionary.Перевернуть_180_.GetLocalizedString();
	}
}
