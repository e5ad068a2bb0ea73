/*
 * Editor selector that picks a stamp through the markable-mask service, using the project's stamp
 * document code. The constructor rejects a null project or a null service before storing them.
 */
using System;
using Prisarix.CAE.Project;
using Prisarix.CAE.UI.Markable;
using Prisarix.Kit.Editors;

namespace Prisarix.CAE
{
	internal class StampDocumentSelector : ISelectObjectEditorSelector
	{
		private readonly CaeProject _caeProject;
		private readonly ISelectMarkableMaskService _selectMarkableMaskService;

		public StampDocumentSelector(CaeProject caeProject, ISelectMarkableMaskService selectMarkableMaskService)
		{
			Guard.ThrowIf.Argument.IsNull(selectMarkableMaskService, nameof(selectMarkableMaskService));
			Guard.ThrowIf.Argument.IsNull(caeProject, nameof(caeProject));
			
			_caeProject = caeProject;
			_selectMarkableMaskService = selectMarkableMaskService;
		}

		#region ISelectObjectEditorSelector Members

		public object Select()
		{
			// A report-wide stamp data type overrides ReportStampData whenever it is set.
			Type stampDataType = ReportDocument.ReportStampDataProvider ?? typeof(ReportStampData);

			return _selectMarkableMaskService.Select(stampDataType, _caeProject.StampDocumentCode);
		}

		#endregion
	}
}
