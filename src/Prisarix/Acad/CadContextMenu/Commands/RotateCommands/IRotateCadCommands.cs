using Prisarix.Acad.CadCommand;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	/// <summary>
	/// A context menu command that rotates the selected objects about an axis by an angle.
	/// </summary>
	public interface IRotateCadCommandBase : ICadCommand
	{
	}

	/// <summary>
	/// A rotate command whose angle the user enters.
	/// </summary>
	public interface IRotateWithCustomAngleCommandBase : IRotateCadCommandBase
	{
	}

	/// <summary>
	/// Rotates the selected objects by 180 degrees.
	/// </summary>
	public interface IRotate180CadCommand : IRotateCadCommandBase
	{
	}

	/// <summary>
	/// Rotates the selected objects to the left.
	/// </summary>
	public interface IRotateToLeftCadCommand : IRotateCadCommandBase
	{
	}

	/// <summary>
	/// Rotates the selected objects to the right.
	/// </summary>
	public interface IRotateToRightCadCommand : IRotateCadCommandBase
	{
	}

	/// <summary>
	/// Rotates the selected objects about the Z axis by an entered angle.
	/// </summary>
	public interface IRotateZCadCommand : IRotateWithCustomAngleCommandBase
	{
	}

	/// <summary>
	/// Sets the rotation of the selected objects back to zero.
	/// </summary>
	public interface IResetRotationCadCommand : IRotateCadCommandBase
	{
	}
}
