/*
 * Exposes the entity that ExtensibleStorageService.Save sets on an element.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Application {
    public interface IExtensibleData {
        IRevitEntity Entity {
            get;
        }
    }
}
