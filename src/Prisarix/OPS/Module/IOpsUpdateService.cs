/*
 * Declares a parameterless update entry point for the OPS module.
 */
namespace Prisarix.OPS.Module
{
    public interface IOpsUpdateService
    {
        void Update();
    }
}
