/*
 * Wraps an extensible-storage Schema, exposes its GUID and name, and creates entities tied to this
 * wrapper.
 */
using System;
using Prisarix.RBim.RPlatform.General;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Prisarix.RPlatform.Realization.General
{
    internal sealed class RevitSchema : IRevitSchema
    {
        public RevitSchema(Schema schema)
        {
            Schema = schema;
        }

        public Schema Schema { get; }

        public Guid Guid => Schema.GUID;

        public string SchemaName => Schema.SchemaName;

        /// <summary>
        /// The new entity receives the wrapper itself, not the raw Schema.
        /// </summary>
        public IRevitEntity CreateEntity() => new RevitEntity(this);
    }
}
