using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;
using Prisarix;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	/// <summary>
	/// Команда построителя для <see cref="ResetRotationCadCommand"/>
	/// </summary>
	[CommandBuilder]
	public sealed class ResetRotationCommandBuilder : RotateCommandBuilderBase<IResetRotationCadCommand>
	{
		/// <summary>
		/// Конструктор <see cref="ResetRotationCommandBuilder"/>
		/// </summary>
		/// <param name="cadCommand">Команда для поворота объекта</param>
		public ResetRotationCommandBuilder(IResetRotationCadCommand cadCommand) : base(cadCommand, PlatformLocalizationDictionary.RESET_ROTATION_COMMAND_LABEL.GetLocalizedString())
		{
			// The base constructor already checks for null before this check runs. Reset is
			// offered only for components.
			Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
		}


		/// <inheritdoc cref="SupportedTypes"/>
		protected override List<WiseObjectType> SupportedTypes => new List<WiseObjectType>
		{
			WiseObjectType.Component
		};
		/// <inheritdoc/>
		public override string Name => nameof(ResetRotationCommandBuilder);
	}
}
