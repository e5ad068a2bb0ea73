using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;
using Prisarix;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	/// <summary>
	/// Команда построителя для <see cref="Rotate180CadCommand"/>
	/// </summary>
	[CommandBuilder]
	public sealed class Rotate180CommandBuilder : RotateCommandBuilderBase<IRotate180CadCommand>
	{
		/// <summary>
		/// Конструктор <see cref="Rotate180CommandBuilder"/>
		/// </summary>
		/// <param name="cadCommand">Команда для поворота объекта</param>
		public Rotate180CommandBuilder(IRotate180CadCommand cadCommand) : base(cadCommand, PlatformLocalizationDictionary.CMD_E180.GetLocalizedString())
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
		public override string Name => nameof(Rotate180CommandBuilder);
	}
}
