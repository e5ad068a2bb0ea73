using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;
using Prisarix;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	/// <summary>
	/// Команда построителя для <see cref="RotateToRightCadCommand"/>
	/// </summary>
	[CommandBuilder]
	public sealed class RotateToRightCommandBuilder : RotateCommandBuilderBase<IRotateToRightCadCommand>
	{
		/// <summary>
		/// Конструктор <see cref="RotateToRightCommandBuilder"/>
		/// </summary>
		/// <param name="cadCommand">Команда для поворота объекта</param>
		public RotateToRightCommandBuilder(IRotateToRightCadCommand cadCommand) : base(cadCommand, PlatformLocalizationDictionary.CMD_WV270.GetLocalizedString())
		{
		}


		/// <inheritdoc cref="SupportedTypes"/>
		protected override List<WiseObjectType> SupportedTypes => new List<WiseObjectType>
		{
			WiseObjectType.Pad,
			WiseObjectType.Component,
			WiseObjectType.CollectionNode
		};
		/// <inheritdoc/>
		public override string Name => nameof(RotateToRightCommandBuilder);
	}
}
