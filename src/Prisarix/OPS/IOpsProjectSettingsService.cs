/*
 * Project settings contract holding the path, the settings container and the open state, plus
 * create, load and save operations.
 */
using Prisarix.CAE;

namespace Prisarix.OPS;

public interface IOpsProjectSettingsService : IElCableAddLengthService
{
	string PrjPath { get; set; }
	OpsProjectSettingsContainer ProjectSettingContainer { get; set; }
	bool IsProjectOpened { get; set; }
	void CreateProjectSettings();
	void LoadProjectSettings();
	void SaveProjectSettings();
}
