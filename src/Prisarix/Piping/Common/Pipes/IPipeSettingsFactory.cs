/*
 * Declares a factory that returns the current concrete PipeSettings instance.
 */
namespace Prisarix.Piping.Common.Pipes
{
    public interface IPipeSettingsFactory
    {
        PipeSettings GetCurrent();
    }
}
