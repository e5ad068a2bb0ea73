using Prisarix.Studio.Forms;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

/// <summary>
/// The short form the table converters use to open a progress: a header and a number of steps.
/// </summary>
internal static class ProgressShowerFactoryExtensions
{
    /// <summary>
    /// A progress shown by the factory's <see cref="IProgressShowerFactory.CreateInstance"/> with the
    /// header (null taken as empty) and the step count as its maximum.
    /// </summary>
    public static IProgressShower CreateInstance(this IProgressShowerFactory factory, string headerText, int maximum)
    {
        return factory.CreateInstance(new ProgressBarOptions { HeaderText = headerText ?? string.Empty, ProgressMaximum = maximum });
    }
}
