/*
 * Carries the Newtonsoft serialization binder that ElementExtensibleStorageService uses in place
 * of its default one; a null binder is rejected at construction.
 */
using Newtonsoft.Json.Serialization;

namespace Prisarix.RBim.RPlatform.Application {
    /// <summary>
    /// Настройки хранения данных для пользовательских приложений
    /// </summary>
    public sealed class ExtensibleStorageServiceSettings {

        public ISerializationBinder Binder { get; }

        public ExtensibleStorageServiceSettings(ISerializationBinder binder) {
            Guard.ThrowIf.Argument.IsNull(binder, nameof(binder));

            Binder = binder;
        }
    }
}
