/*
 * Rotation command whose angle is not fixed: it is read from the injected IAcadHightManager each
 * time Angle is accessed.
 */
using Prisarix.Acad.CadContextMenu.Commands.RotateCommands;
using Prisarix.Acad.Interop.NativeComponent;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	public abstract class BaseRotateWithCustomAngle : BaseRotateQuadCommand
	{
		private readonly IAcadHightManager _acadHightManager;

		protected BaseRotateWithCustomAngle(IAcadHightManager acadHightManager) 
			=> _acadHightManager = acadHightManager;

		public override double Angle
		{
			get
			{
				_acadHightManager.GetRotationAngle(out var angle);
				return angle;
			}
		}
	}
}
