/*
 * Wraps Revit SaveAsOptions behind ISaveAsOptions. OverwriteExistingFile reads and writes the
 * wrapped options directly, so the value set here is the one Revit sees when these options are
 * used for a save.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
	#region Using Directives

	using Autodesk.Revit.DB;

	#endregion

	/// <summary>
	/// Класс, описывающий режим сохранения файла Revit
	/// </summary>
	public sealed class RevitSaveAsOptions : ISaveAsOptions
	{
		#region  Constructors

		public RevitSaveAsOptions(SaveAsOptions saveAsOptions)
		{
			Guard.ThrowIf.Argument.IsNull(saveAsOptions, nameof(saveAsOptions));
			SaveAsOptions = saveAsOptions;
		}

		#endregion

		#region  ISaveAsOptions Members

		public SaveAsOptions SaveAsOptions { get; }

		public bool OverwriteExistingFile
		{
			get => SaveAsOptions.OverwriteExistingFile;
			set => SaveAsOptions.OverwriteExistingFile = value;
		}

		#endregion
	}
}
