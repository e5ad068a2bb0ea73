/*
 * Lets the user pick a Word .dotx template for a word/CAD pattern item. The file dialog starts in
 * the pattern's template folder, and the current WordDocTemplate is passed along.
 */
using System.IO;
using Prisarix.ReportGenerator;
using Prisarix.Studio.DocCore;
using Prisarix.Kit.Editors;

namespace Prisarix.CAE.Report;


public class WordDocTemplateSelector : PatternDocumentItem, ISelectObjectEditorSelector
{
    private readonly CaeWordCadPatternDocumentItem _caeWord;


    public WordDocTemplateSelector(CaeWordCadPatternDocumentItem caeWord)
    {
        Guard.ThrowIf.Argument.IsNull(caeWord, nameof(caeWord));
        _caeWord = caeWord;
    }


    /// <summary>
    /// Only the directory part of the path built for "xx.xx" is used.
    /// </summary>
    public object Select() =>
        SelectFile(Path.GetDirectoryName(_caeWord.GetDocTemplateFullPath("xx.xx")), new[] { "dotx" },
            _caeWord.WordDocTemplate);
}
