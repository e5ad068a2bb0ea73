/*
 * Returns the Gx container held by the project setting service, reading it on each call so that a
 * container replaced by a later settings load is the one handed out.
 */
using Prisarix.Electrica.Calc.ProjectSettings;
using Prisarix.Acad;
using Prisarix.Utils;
using Prisarix.ObjectLib.ESN.Gx;

namespace Prisarix.Electrica.Calc.Module
{
	[Component]
	public sealed class GxContainerProvider : IGxContainerProvider
	{
		private readonly IProjectSettingService _projectSettingService;
		public GxContainerProvider(IProjectSettingService projectSettingService)
		{			
			_projectSettingService = projectSettingService;
		}

		public IGxlContainer GetContainer()
		{
			return _projectSettingService.GxlContainer;
		}
	}
}
