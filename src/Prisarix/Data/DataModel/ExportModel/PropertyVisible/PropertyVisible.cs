/*
 * Provides a filter-property provider that shows a property only when the wrapped export field
 * entity is a reference.
 */
using Prisarix.Data.ExportModel;
using Prisarix.Kit.Reflection;

namespace Prisarix.Data.DataModel.ExportModel.PropertyVisible
{
    public class PropertyVisible
    {
        public PropertyVisible() { }

        public sealed class ExportFieldEntityIsReference : IFilterPropertyProvider
        {
            private readonly IExportFieldEntity _entity;

            public ExportFieldEntityIsReference(IExportFieldEntity entity)
            {
                Guard.ThrowIf.Argument.IsNull(entity, nameof(entity));
                _entity = entity;
            }

            /// <summary>
            /// Read on each access, so visibility follows later changes to IsReference.
            /// </summary>
            public bool Visible => _entity.IsReference;
        }
    }
}
