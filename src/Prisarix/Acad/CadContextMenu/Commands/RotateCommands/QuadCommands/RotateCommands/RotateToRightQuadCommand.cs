/*
 * Quarter-turn command with angle PI/2, that is +90 degrees, about the (0, 0, -1) axis, for
 * POSTAMENT, UNIT and BOARD objects. It mirrors the left-turn command with the opposite sign.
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
	public sealed class RotateToRightQuadCommand : BaseRotateQuadCommand
	{
		public override List<WiseObjectType> SupportedTypes => new()
		{
			WiseObjectType.POSTAMENT, WiseObjectType.UNIT, WiseObjectType.BOARD,
		};
		public override double Angle => Math.PI / 2;
		public override Point3d RotAxe => new(0, 0, -1);
		public override string Name => "CW_ROT_RIGHT";
		public override string Label => CadToolwareLocalizationDictionary.ПовернутьВправо__90_.GetLocalizedString();
	}
}
