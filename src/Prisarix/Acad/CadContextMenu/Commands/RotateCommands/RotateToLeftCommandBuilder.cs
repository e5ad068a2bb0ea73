using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;
using Prisarix;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	/// <summary>
	/// Команда построителя для <see cref="RotateToLeftCadCommand"/>
	/// </summary>
	[CommandBuilder]
	public sealed class RotateToLeftCommandBuilder : RotateCommandBuilderBase<IRotateToLeftCadCommand>
	{
		/// <summary>
		/// Конструктор <see cref="RotateToLeftCommandBuilder"/>
		/// </summary>
		/// <param name="cadCommand">Команда для поворота объекта</param>
		public RotateToLeftCommandBuilder(IRotateToLeftCadCommand cadCommand) : base(cadCommand, PlatformLocalizationDictionary.CMD_WV90.GetLocalizedString())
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
		public override string Name => nameof(RotateToLeftCommandBuilder);
	}
}
