/*
 * Declares one read-only setting, the UseFixtureInAcson flag, which IHtSettingService inherits.
 */
namespace Prisarix.Piping.Common.Module
{
    public interface IAcsoSettings
    {
        bool UseFixtureInAcson { get; }
    }
}
