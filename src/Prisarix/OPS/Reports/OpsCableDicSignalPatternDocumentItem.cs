/*
 * Points signal cable register template items at OpsCableDicSignalReport.ConfigPath, so their
 * templates resolve beside that report's configuration file.
 */
using Prisarix.CAE.Report._Common;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Reports
{
    [ItemSerializable]
    public class OpsCableDicSignalPatternDocumentItem : OpsCableDicPatternDocumentItem
    {
        protected override string GetConfigPath()
        {
            return OpsCableDicSignalReport.ConfigPath;
        }
    }
}
