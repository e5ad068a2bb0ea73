/*
 * Adapts report, document, text style and table requests to native CAD components. Report tables
 * become DTOs before reaching the report wizard, and factory documents are wrapped in RpDocument.
 * Text style calls go to the settings manager, and string tables become arrays of row DTOs for the
 * table generator. Reference arguments are null-checked first, and native error codes return to
 * the caller unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.Dto;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Cad.Impl.AcadReportModel;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl;

/// <summary>
/// Сервис для создания отчетов в AutoCAD.
/// </summary>
[Component]
public sealed class AcadReportService : IAcadReportService
{
    private readonly IAcadReportWizard _acadReportWizard;
    private readonly IAcadDocumentFactory _acadDocumentFactory;
    private readonly ISettingsMgr _settingsMgr;
    private readonly ICwCadTableGenerator _cwCadTableGenerator;
    private readonly IEngProjectService _engProjectService;

    public AcadReportService(IAcadReportWizard acadReportWizard, IAcadDocumentFactory acadDocumentFactory,
        ISettingsMgr settingsMgr, ICwCadTableGenerator cwCadTableGenerator, IEngProjectService engProjectService)
    {
        Guard.ThrowIf.Argument.IsNull(engProjectService);
        Guard.ThrowIf.Argument.IsNull(acadReportWizard);
        Guard.ThrowIf.Argument.IsNull(acadDocumentFactory);
        Guard.ThrowIf.Argument.IsNull(settingsMgr);
        Guard.ThrowIf.Argument.IsNull(cwCadTableGenerator);
        
        _acadReportWizard = acadReportWizard;
        _acadDocumentFactory = acadDocumentFactory;
        _settingsMgr = settingsMgr;
        _cwCadTableGenerator = cwCadTableGenerator;
        _engProjectService = engProjectService;
    }

    /// <inheritdoc />
    public ErrCode MakeReport(WsReportTable repTable)
    {
        Guard.ThrowIf.Argument.IsNull(repTable);
        
        var reportTableDto = repTable.ToReportTableDto();
        return _acadReportWizard.MakeReport(reportTableDto);
    }

    /// <inheritdoc />
    public ErrCode MakeReport(WsReportTable repTable, IReadOnlyList<string> tagList, IReadOnlyList<string> valList)
    {
        Guard.ThrowIf.Argument.IsNull(repTable);
        Guard.ThrowIf.Argument.IsNull(tagList);
        Guard.ThrowIf.Argument.IsNull(valList);
        
        // A count mismatch returns CWC_CANT_LOAD_FILE before any conversion or window activation
        // takes place.
        if (tagList.Count != valList.Count)
        {
            return ErrCode.CWC_CANT_LOAD_FILE;
        }

        var reportTableDto = repTable.ToReportTableDto();
        
        // Only this overload activates the CAD window, and it does so after validation and
        // conversion, just before the wizard call.
        CadWindowHelper.ActivateCadWindow(_engProjectService);
        
        // ToArray copies each read-only list into a new array in the same order.
        return _acadReportWizard.MakeReport(reportTableDto, tagList.ToArray(), valList.ToArray());
    }

    /// <inheritdoc />
    public IRpDocument MakeDocument()
    {
        ICwDocument docCashe = _acadDocumentFactory.MakeDocumentCashe();
        // Each call wraps the factory's result in a new RpDocument; the wrapper is not kept by
        // this service.
        return new RpDocument(docCashe);
    }

    /// <inheritdoc />
    public IRpDocument CurDocument()
    {
        ICwDocument docCashe = _acadDocumentFactory.CurDocumentCashe();
        return new RpDocument(docCashe);
    }

    /// <inheritdoc />
    public string GetTextStyle(string docName)
    {
        Guard.ThrowIf.Argument.IsNull(docName);
        
        // Only the out value is used: a null style name throws below instead of being returned.
        _settingsMgr.GetTextStyle(docName, out var styleName);
        
        Guard.ThrowIf.Variable.IsNull(styleName);
        
        return styleName;
    }

    /// <inheritdoc />
    public double GetTextHeight(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        
        // The call's own result is not inspected, so the caller gets whatever value the settings
        // manager wrote to the out parameter.
        _settingsMgr.GetTextHeight(name, out var textHeight);
        
        return textHeight;
    }

    /// <inheritdoc />
    public ErrCode InsertTextStyle(string docName, string docDescName, double textSize)
    {
        Guard.ThrowIf.Argument.IsNull(docName);
        Guard.ThrowIf.Argument.IsNull(docDescName);
        
        return _settingsMgr.InsertTextStyle(docName, docDescName, textSize);
    }

    /// <inheritdoc />
    public ErrCode LoadTextStyleInfo()
    {
        return _settingsMgr.LoadTextStyleInfo();
    }

    /// <inheritdoc />
    public ErrCode LoadTextStyleToCurrentDocument(string textStyle)
    {
        return _settingsMgr.LoadTextStyleToCurrentDocument(textStyle);
    }

    /// <inheritdoc />
    public ErrCode CreateTable(string tableFileName, IReadOnlyList<IReadOnlyList<string>> lists, double scaleFactor,
        string header)
    {
        Guard.ThrowIf.Argument.IsNull(header);
        Guard.ThrowIf.Argument.IsNull(tableFileName);
        Guard.ThrowIf.Argument.IsNull(lists);
        
        // Each inner list becomes one ArrayOfStringDto holding a copy of it, so [[a,b],[c]] gives
        // two DTOs with Rows [a,b] and [c]. A null inner list makes ToArray throw
        // ArgumentNullException.
        var listsDto = lists.Select(list => new ArrayOfStringDto { Rows = list.ToArray() }).ToArray();
        
        // The generator takes the header before the lists, which is the reverse of this method's
        // parameter order.
        return _cwCadTableGenerator.CreateTable(tableFileName, header, listsDto, scaleFactor);
    }
}
