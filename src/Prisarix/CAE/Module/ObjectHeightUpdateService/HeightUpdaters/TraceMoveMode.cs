/*
 * Trace move choices: not specified, only the selected trace, or pulling up the connected traces.
 */
namespace Prisarix.CAE.Module.ObjectHeightUpdateService.HeightUpdaters;

public enum TraceMoveMode
{
	NotSpecified,

	OnlySelectedTrace,

	PullUpConnectedTraces
}
