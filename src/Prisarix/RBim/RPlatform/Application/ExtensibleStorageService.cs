/*
 * Base for services bound to one extensible storage schema. The constructor fetches the schema by
 * Guid from the application, or asks the subclass to create it. Save attaches a data object's
 * entity to an element.
 */
using System;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Application {
    public abstract class ExtensibleStorageService<TElement, TData> 
        where TElement : IRevitElement 
        where TData : IExtensibleData {
        protected readonly IRevitApplication Application;
        protected readonly IRevitSchema Schema;

        public Guid SchemaId {
            get;
        }

        protected ExtensibleStorageService(IRevitApplication application, Guid schemaId) {
            Guard.ThrowIf.Argument.IsNull(application, nameof(application));

            // SchemaId and Application must be set before GetOrCreateSchema runs, because it and
            // the subclass's CreateSchema read them during construction.
            SchemaId = schemaId;
            Application = application;
            Schema = GetOrCreateSchema();
        }

        protected abstract IRevitSchema CreateSchema();

        private IRevitSchema GetOrCreateSchema() {
            var schema = Application.GetSchema(SchemaId);
            return schema ?? CreateSchema();
        }

        public void Save(TElement element, TData data) {
            element.SetEntity(data.Entity);
        }
    }
}
