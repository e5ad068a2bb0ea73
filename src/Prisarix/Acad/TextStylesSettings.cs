/*
 * Component base that runs the subclass's InitializeSpecific first and then loads text style
 * information through the report service, throwing if the load does not return Ok.
 */
namespace Prisarix.Acad
{
	using ModuleBase;
	using System;

	public abstract class TextStylesSettings : CwComponent
	{
		protected readonly IAcadReportService AcadServicesReportService;

		protected TextStylesSettings(IAcadReportService acadServicesReportService)
		{
			Guard.ThrowIf.Argument.IsNull(acadServicesReportService, nameof(acadServicesReportService));
			AcadServicesReportService = acadServicesReportService;
		}

		public override void Initialize()
		{
			InitializeSpecific();
			ErrCode loadResult = AcadServicesReportService.LoadTextStyleInfo();
			if (loadResult != ErrCode.Ok)
				throw new Exception("Fail on loading text styles settings");
		}

		protected abstract void InitializeSpecific();
	}
}
