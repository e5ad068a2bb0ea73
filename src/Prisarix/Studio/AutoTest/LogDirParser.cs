/*
 * A parser that returns the samples project log directory from the auto-test path service. If that
 * setting is null, empty or whitespace, it falls back to the system temp path.
 */
using Prisarix.Platform.AutoTest;
using Prisarix.Utils;

namespace Prisarix.Studio.AutoTest
{
    internal sealed class LogDirParser : IParser
    {
        private readonly IAutoTestPathService _autoTestPathService;

        public LogDirParser(IAutoTestPathService autoTestPathService)
        {
            _autoTestPathService = autoTestPathService;
        }

        public string Parse()
        {
            if (string.IsNullOrWhiteSpace(_autoTestPathService.SamplesProjectLogDir))
            {
                return OS.PathCombiner.GetTempPath();
            }

            return _autoTestPathService.SamplesProjectLogDir;
        }
    }
}
