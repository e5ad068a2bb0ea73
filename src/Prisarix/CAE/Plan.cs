/*
 * Plan document over a DWG file; on creation it sets the model and paper scales, either to 1 and
 * 100 when the static IsDefaulScale flag is on, or through a scale dialog. The flag is cleared
 * after one default creation, so the next plan goes through the dialog again.
 */
using Prisarix.Acad.Localization;
using Prisarix.CAE.Localization;
using Prisarix.Extensions;
using Prisarix.Platform.FormExtension;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE
{
	/// <summary>
	/// Класс, определяющий вид документа "План"
	/// </summary>
	[Document(Name = "План",
		Text = CadToolwareLocalizationDictionary.dwgTypeDisplayName,
		Category = StudioCoreLocalizationDictionary.ТипДокумента,
		Icon = Images.план,
		IconCorrupted = Images.fault,
		IconSmall = Images.план16,
		Description = CaeProjectLocalizationDictionary.План_,
		FileExt = new[] { "dwg" },
		Creator = typeof(PlanCreator),
		Serializer = typeof(PlanSerializer),
		ViewTypes = new[] {typeof(Project.DwgDocument.DwgDocumentView)},
		DefaultOrder = 100,
		IsCanBeCreatedByUI = false)]
	public sealed class Plan : DwgDocument, Project.DwgDocument.IPlan
	{
		// ShowWizard returns true when the dialog is not confirmed, which makes CreateNew return
		// false and aborts creation.
		public override bool CreateNew()
		{
			if (IsDefaulScale)
				SetDefaultParams();
			else if (ShowWizard())				
				return false;

			return base.CreateNew();
		}

		private void SetDefaultParams()
		{
			AcadScale = 1;
			PaperScale = 100;
			// Resetting the flag here means the defaults apply to a single creation only.
			IsDefaulScale = false;
		}

		///<summary>
		/// Значение масштаба по умолчанию
		/// </summary>
		public static bool IsDefaulScale { get; set; }

		/// <summary>
		/// Вывод окна для указания масштабов в документе AutoCAD
		/// </summary>		
		public bool ShowWizard()
		{
			using (DwgDocumentForm dwgForm = new DwgDocumentForm())
			{
				// Zero scales are replaced before the dialog opens, so an AcadScale of 0 is shown
				// as 1; these assignments go through the setters, which also write paper data when
				// Path is set.
				if (AcadScale.EqualsWithEpsilon(0)) 
					AcadScale = 1;
				if (PaperScale.EqualsWithEpsilon(0)) 
					PaperScale = 100;

				dwgForm.UnitScale = AcadScale;
				dwgForm.ScaleFactor = PaperScale;

				// Only DialogResult.OK copies the edited values back and returns false; closing
				// any other way leaves the scales unchanged and returns true.
				if (dwgForm.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) == System.Windows.Forms.DialogResult.OK)
				{
					AcadScale = dwgForm.UnitScale;
					PaperScale = dwgForm.ScaleFactor;
					return false;
				}
			}
			return true;
		}
	}
}
