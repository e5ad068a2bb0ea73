/*
 * Specialises the versioned formatter for SerializableModel by giving it the point and vector JSON
 * converters and reporting the model's id and version constants.
 */
using System.Collections.Generic;
using Prisarix.RBimExchangerCommon.Serializer;
using Prisarix.RbimSerializer.Interfaces;
using Prisarix.RbimSerializer.Serializable;
using Newtonsoft.Json;

namespace Prisarix.RbimSerializer
{
    public sealed class ModelFormatter : VersionModelFormatter<SerializableModel>, IModelFormatter
    {
        /// <summary>
        /// Each formatter instance gets its own list holding one Point3DConverter and one
        /// Vector3DConverter.
        /// </summary>
        public ModelFormatter() : base(new List<JsonConverter>() {new Point3DConverter(), new Vector3DConverter()})
        {
        }

        /// <summary>
        /// Forwards to SerializableModel's constants, so the formatter and the model's short
        /// constructor report the same id and version.
        /// </summary>
        protected override int SessionModelVersionId => SerializableModel.SessionModelVersionId;

        protected override string SessionModelId => SerializableModel.SessionModelId;
    }
}
