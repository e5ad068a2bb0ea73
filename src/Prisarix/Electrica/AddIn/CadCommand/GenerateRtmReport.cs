/*
 * Modal CAD command CW_GEN_RTM_REPORT that reads the current RtmDataList from the view service and
 * passes it to IRtmReportDocBuilder to build a drawing document.
 */
using Prisarix.Acad.CadCommand;

namespace Prisarix.Electrica.AddIn.CadCommand;

[Prisarix.Acad.CadCommand.CadCommand]
public sealed class GenerateRtmReport : ICadCommand
{
	private readonly IElRtmViewService   _elRtmViewService;
	private readonly IRtmReportDocBuilder _rtmReportDocBuilder;

	public GenerateRtmReport(IElRtmViewService elRtmViewService,
		IRtmReportDocBuilder rtmReportDocBuilder)
	{
		_elRtmViewService    = elRtmViewService;
		_rtmReportDocBuilder = rtmReportDocBuilder;
	}

	public string Group => "CWP_EL_TOOLBAR_CMDS";

	public string Name => "CW_GEN_RTM_REPORT";

	public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

	public void Invoke()
	{
		var rtmRecords = _elRtmViewService.RtmDataList;
		// A null list means there is nothing to report, so the builder is not called.
		if (rtmRecords == null) return;
		_rtmReportDocBuilder.BuildDwgDocument(rtmRecords);
	}
}
