/*
 * Stores an object of type T as JSON in a single string field of a Revit element's extensible
 * storage, under the schema Guid a subclass supplies. Load and Save each build a
 * StringExtensibleStorageService, which finds or creates the schema. Load then reads the entity
 * holding the JSON, and Save writes a new one.
 */
using System;
using Newtonsoft.Json;
using Prisarix.RBim.RPlatform.General;
using Prisarix.Utils.IO;

namespace Prisarix.RBim.RPlatform.Application {
    public abstract class ElementExtensibleStorageService<T>
        where T : class, new() {
        /// <summary>
        /// With Auto type names, $type is written only where the runtime type differs from the
        /// declared one. The binder decides which names map to which types when reading.
        /// </summary>
        private readonly JsonSerializerSettings _settings;

        protected abstract Guid SchemaId {
            get;
        }

        protected ElementExtensibleStorageService() {
            _settings = new JsonSerializerSettings {
                TypeNameHandling = TypeNameHandling.Auto,
                Binder = new PrisarixSerializationBinder()
            };
        }

        /// <summary>
        /// Runs the default constructor first, then replaces its binder with the one from settings.
        /// </summary>
        protected ElementExtensibleStorageService(ExtensibleStorageServiceSettings settings) 
            : this() {
            _settings.SerializationBinder = settings.Binder;
        }

        public T Load(IRevitDocument document, IRevitElement element) {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));

            var extensibleStorage = new StringExtensibleStorageService(document.Application, SchemaId);
            var extensibleData = extensibleStorage.GetExtensibleData(element);
            // An element with no stored entity loads as a fresh new T() instead of a deserialized
            // value.
            return extensibleData == null
                ? new T()
                : JsonConvert.DeserializeObject<T>(extensibleData.StringValue, _settings);
        }

        public void Save(IRevitDocument document, IRevitElement element, T retainedData) {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            Guard.ThrowIf.Argument.IsNull(retainedData, nameof(retainedData));

            // Serialization happens before storage is touched, so a serialization error leaves the
            // element unchanged.
            var serializedData = JsonConvert.SerializeObject(retainedData, _settings);

            var extensibleStorage = new StringExtensibleStorageService(document.Application, SchemaId);
            // A new entity is filled and set on the element each time; earlier contents are
            // neither read nor merged.
            var extensibleData = extensibleStorage.CreateNewData();
            extensibleData.StringValue = serializedData;

            extensibleStorage.Save(element, extensibleData);
        }
    }
}
