/*
 * Lets the user pick the first-page DWG template, starting in the report template folder, and
 * returns the result of `SelectFile`.
 */
using System.IO;
using JetBrains.Annotations;
using Prisarix.Kit.Editors;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report;

public class CadDocFirstPageSelector : PatternDocumentItem, ISelectObjectEditorSelector
{
	private readonly CaeWordCadPatternDocumentItem _caeWord;

	public CadDocFirstPageSelector ([NotNull] CaeWordCadPatternDocumentItem caeWord)
	{
		_caeWord = caeWord;
	}

	public object Select()
	{
		// Only the folder of the resolved template path is used, so the file name passed in does
		// not affect where the dialog opens.
		return SelectFile(Path.GetDirectoryName(_caeWord.GetDocTemplateFullPath("xx.xx")), "dwg", _caeWord.CadDocFirstPage);
	}
}
