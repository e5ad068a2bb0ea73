/*
 * Holds the test box, temporary, default and sample-log paths as settable strings, with calls that
 * save and load them as settings.
 */
using Prisarix.Reflection;
using Prisarix.Studio.Core;

namespace Prisarix.Platform.AutoTest;

public interface IAutoTestPathService
{
	string TestBoxPath { get; set; }
	string TempTestBoxPath { get; set; }
	string DefaultTestBoxPath { get; set; }
	string SamplesProjectLogDir { get; set; }

	void SaveSettings();
	void LoadSettings();
}
