// Stands in for the CAD host's application (HostMgd.ApplicationServices.Application): only the members the parts
// call. The host stand-in opens its drawings through DocumentManager.
namespace HostMgd.ApplicationServices
{
    /// <summary>The host's application: the entry to its open drawings.</summary>
    public static class Application
    {
        /// <summary>Gets the manager of the drawings open in the host.</summary>
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }
}
