/*
 * Rotation about the (0, 0, -1) axis by a user-chosen angle. Angle is inherited from
 * BaseRotateWithCustomAngle, so its value is fetched from the height manager each time the command
 * runs. Only the axis, types, name and label are fixed here.
 */
using System.Collections.Generic;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.Platform.Localization;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands.QuadCommands.RotateCommands
{
	[RotateCommandsQuadGroup]
	public sealed class RotateZQuadCommand : BaseRotateWithCustomAngle
	{
		public RotateZQuadCommand(Interop.NativeComponent.IAcadHightManager acadHightManager) 
			: base(acadHightManager)
		{
		}

		public override List<WiseObjectType> SupportedTypes => new()
		{
			WiseObjectType.UNIT, WiseObjectType.POSTAMENT, WiseObjectType.BOARD,
		};
		public override Point3d RotAxe => new(0, 0, -1);
		public override string Name => "CW_ROTATE_Z";
		public override string Label => CadToolwareLocalizationDictionary.Повернуть_ВокругОсиZ.GetLocalizedString();
	}
}
