namespace Prisarix.RBim.RPlatform.Application {
    /// <summary>
    /// A service the add-in registers once and hands to commands through
    /// <see cref="IRevitServices.GetService{T}"/>, keyed by its interface type.
    /// </summary>
    public interface IRevitService {
    }
}
