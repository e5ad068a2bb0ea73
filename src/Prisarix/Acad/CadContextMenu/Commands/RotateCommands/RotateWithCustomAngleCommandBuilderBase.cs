using Prisarix.Acad;
using Prisarix.Common.Guard;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	/// <summary>
	/// Базовый класс команд построения для команд поворота объекта на указанный пользователем угол
	/// </summary>
	/// <typeparam name="T"><see cref="IRotateCadCommandBase"/></typeparam>
	public abstract class RotateWithCustomAngleCommandBuilderBase<T> : RotateCommandBuilderBase<IRotateWithCustomAngleCommandBase>
		where T : IRotateWithCustomAngleCommandBase
	{
		/// <inheritdoc cref="RotateWithCustomAngleCommandBuilderBase{T}.RotateWithCustomAngleCommandBuilderBase(T,string)"/>
		protected RotateWithCustomAngleCommandBuilderBase(T cadCommand, string label) : base(cadCommand, label)
		{
		}

	}
}
