/*
 * Storage service for a schema with one string field, which ElementExtensibleStorageService uses
 * to hold JSON. It creates that schema when the application has none with the Guid. It wraps an
 * element's entity for reading, and a new entity for writing.
 */
using System;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Application {
    public sealed class StringExtensibleStorageService : ExtensibleStorageService<IRevitElement, StringExtensibleData> {
        public StringExtensibleStorageService(IRevitApplication application, Guid schemaId)
            : base(application, schemaId) {
            Guard.ThrowIf.Argument.IsNull(application, nameof(application));
        }

        /// <summary>
        /// Invoked from the base constructor only when no schema with SchemaId exists yet.
        /// </summary>
        protected override IRevitSchema CreateSchema() {
            var schemaBuilder = Application.CreateSchemaBuilder(SchemaId);
            schemaBuilder.SetSchemaName("StringExtensibleData");
            schemaBuilder.AddSimpleField<string>("StringValue");
            return schemaBuilder.Finish();
        }

        public StringExtensibleData GetExtensibleData(IRevitElement element) {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));

            var entity = element.GetEntity(Schema);
            // An invalid entity means nothing is stored under this schema on the element, and that
            // is reported as null.
            return entity.IsValid
                ? new StringExtensibleData(entity)
                : null;
        }

        public StringExtensibleData CreateNewData() {
            return new StringExtensibleData(Schema.CreateEntity());
        }
    }
}
