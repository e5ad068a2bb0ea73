using Prisarix.Studio.Core;

namespace Prisarix.CAE
{
    /// <summary>
    /// Holds the studio (the host application) the add-in runs in; the add-in sets it when it
    /// connects.
    /// </summary>
    public interface IStudioProvider
    {
        /// <summary>
        /// The studio; null until the add-in has connected.
        /// </summary>
        IStudio Studio { get; set; }
    }
}
