using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Core;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Db.KCC
{
	/// <summary>
	/// The utilisation-factor curves (KCC) known to the program: the standard ones shipped in the
	/// installation's KCC folder and the user's own in the KCC folder of the user settings. A curve file
	/// is either a saved curve (.xml, <see cref="LtLightCurve.SerializeToString"/>) or a spreadsheet
	/// (.xls/.xlsx, read by <see cref="XlsToXmlKccConverter"/>). The folders are read on first use.
	/// </summary>
	[Component]
	public sealed class LtKccService : ILtKccService
	{
		private const string KccFolder = "KCC";
		private const string CurveExtension = ".xml";

		private readonly IDirectories _directories;
		private List<LtLightCurve> _lightCurves;

		public LtKccService(IDirectories directories)
		{
			Guard.ThrowIf.Argument.IsNull(directories, nameof(directories));
			_directories = directories;
		}

		public List<LtLightCurve> LightCurves => _lightCurves ??= LoadCurves();

		/// <summary>
		/// The curve whose file name (with or without extension) is <paramref name="fileName"/>, compared
		/// without case as file names are; null when there is none.
		/// </summary>
		public LtLightCurve GetCurveByFileName(string fileName)
		{
			if (string.IsNullOrWhiteSpace(fileName))
				return null;

			var shortName = Path.GetFileNameWithoutExtension(fileName.Trim());
			return LightCurves.FirstOrDefault(c => string.Equals(c.KccFileName, fileName, StringComparison.OrdinalIgnoreCase))
				?? LightCurves.FirstOrDefault(c => string.Equals(c.KccShortFileName, shortName, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Asks for a curve spreadsheet, shows its factors for editing, then keeps the curve as a user
		/// curve: saved in the user KCC folder and put in place of a curve of the same file name.
		/// </summary>
		public void ShowKccEditor()
		{
			string xlsPath;
			using (var dialog = new OpenFileDialog { Filter = "Excel (*.xls;*.xlsx)|*.xls;*.xlsx", CheckFileExists = true })
			{
				if (dialog.ShowDialog() != DialogResult.OK)
					return;
				xlsPath = dialog.FileName;
			}

			LtLightCurve curve;
			try
			{
				curve = XlsToXmlKccConverter.GetCurveFromXls(xlsPath);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, PlatformLocalizationDictionary.Ошибка.GetLocalizedString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			using (var viewerForm = new KccViewerForm())
			{
				viewerForm.Text = string.Format(ElsLocalizationDictionary.КоэффициентыИспользования__0__.GetLocalizedString(), curve.CurveName);
				viewerForm.SetData(typeof(LtKccRecord), curve.FactorList);
				viewerForm.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
			}

			SaveUserCurve(curve);
		}

		private void SaveUserCurve(LtLightCurve curve)
		{
			var folder = UserFolder;
			if (string.IsNullOrEmpty(folder))
				return;

			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, curve.KccShortFileName + CurveExtension), curve.SerializeToString());

			LightCurves.RemoveAll(c => string.Equals(c.KccShortFileName, curve.KccShortFileName, StringComparison.OrdinalIgnoreCase));
			curve.IsStandart = false;
			LightCurves.Add(curve);
		}

		private string UserFolder => string.IsNullOrEmpty(_directories.LocalUserSettings) ? string.Empty : Path.Combine(_directories.LocalUserSettings, KccFolder);

		private string StandardFolder => string.IsNullOrEmpty(_directories.ProgramInstallation) ? string.Empty : Path.Combine(_directories.ProgramInstallation, KccFolder);

		/// <summary>
		/// Standard curves first, then user curves; a user curve of the same file name as a standard one
		/// replaces it. Files that cannot be read are skipped.
		/// </summary>
		private List<LtLightCurve> LoadCurves()
		{
			var curves = ReadFolder(StandardFolder, true);
			foreach (var userCurve in ReadFolder(UserFolder, false))
			{
				curves.RemoveAll(c => string.Equals(c.KccShortFileName, userCurve.KccShortFileName, StringComparison.OrdinalIgnoreCase));
				curves.Add(userCurve);
			}
			return curves;
		}

		private static List<LtLightCurve> ReadFolder(string folder, bool isStandart)
		{
			var curves = new List<LtLightCurve>();
			if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
				return curves;

			foreach (var file in Directory.GetFiles(folder).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
			{
				var curve = ReadCurve(file);
				if (curve == null)
					continue;
				curve.IsStandart = isStandart;
				curves.Add(curve);
			}
			return curves;
		}

		private static LtLightCurve ReadCurve(string file)
		{
			var extension = Path.GetExtension(file);
			try
			{
				if (string.Equals(extension, CurveExtension, StringComparison.OrdinalIgnoreCase))
				{
					var curve = new LtLightCurve { CurveName = Path.GetFileNameWithoutExtension(file) };
					curve.DeserializeFromString(File.ReadAllText(file));
					if (string.IsNullOrEmpty(curve.KccFileName))
						curve.KccFileName = Path.GetFileName(file);
					return curve;
				}
				if (string.Equals(extension, ".xls", StringComparison.OrdinalIgnoreCase) || string.Equals(extension, ".xlsx", StringComparison.OrdinalIgnoreCase))
					return XlsToXmlKccConverter.GetCurveFromXls(file);
			}
			catch (Exception)
			{
				// A damaged or foreign file is not a curve.
			}
			return null;
		}
	}
}
