/*
 * Builds one path from a list of segments. Plain segments are kept as they are. Each placeholder
 * segment is replaced by the string returned from the Parse method of the parser that
 * ITestSourcePathService finds for it. All segments are then joined, in their original order, by
 * the OS path combiner.
 */
using System.Collections.Generic;
using Prisarix.Studio.AutoTest;
using Prisarix.Utils;

namespace Prisarix.Platform.AutoTest
{
    [Component]
    internal sealed class TestSourcePathFormater : ITestSourcePathFormater
    {
        private readonly ITestSourcePathService _parsersService;

        public TestSourcePathFormater(ITestSourcePathService parsersService)
        {
            _parsersService = parsersService;
        }

        public string Format(params string[] args)
        {
            Guard.ThrowIf.Argument.IsNull(args, nameof(args));
            var col = new List<string>();
            foreach (string val in args)
            {
                // A segment counts as a placeholder if it starts with "<" or ends with ">". For
                // example, "data" is kept as it is, while both "<x>" and "x>" are sent to the
                // parser service.
                if (!val.StartsWith(@"<") && !val.EndsWith(@">"))
                {
                    col.Add(val);
                    continue;
                }

                IParser parser = _parsersService.GetParser(val);
                // The service returns null for a placeholder it has no parser for, so an unknown
                // placeholder stops formatting with an exception that names the segment.
                if (parser == null)
                {
                    throw new System.NullReferenceException(@"Parser is null. Argument is " + val + @".");
                }

                string path = parser.Parse();
                col.Add(path);
            }

            return OS.PathCombiner.Combine(col.ToArray());
        }
    }
}
