/*
 * Declares schema generation that reports success, with a flag to ignore fixtures.
 */
namespace Prisarix.Piping.Common.Module.Acso
{
    public interface IAcadAcsoNetGenerator
    {
        bool GenerateAcsoSchema(bool ignoreFixture);
    }
}
