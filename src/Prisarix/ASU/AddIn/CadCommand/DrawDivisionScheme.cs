/*
 * Draws the division scheme as a CAD command run in a transaction. It collects blocks from the
 * project division. When none are found it shows an information message and stops; otherwise it
 * passes the blocks to the drawing service to create the scheme.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.DivisionScheme;
using Prisarix.Graphic;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.CadCommand
{
	/// <summary> Команда;  Схема деления </summary>
	[CadCommand]
	public sealed class DrawDivisionScheme : ICadCommand
	{
		/// <summary> Имя команды </summary>
		public const string CommandName = "ASU_DIVISION_SCHEME";

		readonly IProjectDivision _division;
		readonly IDivisionSchemeDrawing _drawing;
		readonly IMessageBox _messageBox;

		/// <summary>
		/// All three services are required; a null argument throws before any field is set.
		/// </summary>
		public DrawDivisionScheme(IProjectDivision division, IDivisionSchemeDrawing drawing, IMessageBox messageBox)
		{
			Guard.ThrowIf.Argument.IsNull(division);
			Guard.ThrowIf.Argument.IsNull(drawing);
			Guard.ThrowIf.Argument.IsNull(messageBox);

			_division = division;
			_drawing = drawing;
			_messageBox = messageBox;
		}

		public string Group => "CWP_ASU_TOOLBAR_CMDS";

		public string Name => CommandName;

		public CadCommandTypeEnum Type => CadCommandTypeEnum.Transaction;

		public void Invoke()
		{
			var blocks = _division.Collect();
			// With no blocks the command returns after the message, so Create is reached only with
			// a non-empty collection.
			if (blocks.IsEmpty)
			{
				_messageBox.Show(AsuAddinLocalizationDictionary.НетСистемДляСхемыДеления.GetLocalizedString(),
								 AsuAddinLocalizationDictionary.СхемаДеления.GetLocalizedString(),
								 MessageBoxButton.OK, MessageBoxImage.Information);
				return;
			}

			_drawing.Create(blocks);
		}
	}
}
