/*
 * Resolves an IRevitService implementation, such as IBugSender, by its type.
 */
namespace Prisarix.RBim.RPlatform.Application {
    public interface IRevitServices {
        T GetService<T>() where T : IRevitService;
    }
}
