/*
 * A parser that returns the test box path of the auto-test path service unchanged. The path is
 * read again on every Parse call.
 */
using Prisarix.Platform.AutoTest;

namespace Prisarix.Studio.AutoTest
{
    internal sealed class TestBoxPathParser : IParser
    {
        private readonly IAutoTestPathService _autoTestPathService;

        public TestBoxPathParser(IAutoTestPathService autoTestPathService)
        {
            _autoTestPathService = autoTestPathService;
        }

        public string Parse()
        {
            return _autoTestPathService.TestBoxPath;
        }
    }
}
