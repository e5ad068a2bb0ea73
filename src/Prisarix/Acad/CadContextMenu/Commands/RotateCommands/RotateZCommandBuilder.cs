using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;
using Prisarix;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	/// <summary>
	/// Команда построителя для <see cref="RotateZCadCommand"/>
	/// </summary>
	[CommandBuilder]
	public sealed class RotateZCommandBuilder : RotateWithCustomAngleCommandBuilderBase<IRotateZCadCommand>
	{
		/// <summary>
		/// Конструктор <see cref="RotateZCommandBuilder"/>
		/// </summary>
		/// <param name="cadCommand">Команда для поворота объекта</param>
		public RotateZCommandBuilder(IRotateZCadCommand cadCommand) : base(cadCommand, PlatformLocalizationDictionary.CMD_ROTATE.GetLocalizedString())
		{
		}


		/// <inheritdoc cref="SupportedTypes"/>
		protected override List<WiseObjectType> SupportedTypes => new List<WiseObjectType>
		{
			WiseObjectType.Component,
			WiseObjectType.CollectionNode
		};
		/// <inheritdoc/>
		public override string Name => nameof(RotateZCommandBuilder);
	}
}
