/*
 * Contract for building the list of fire schema models.
 */
#nullable enable
using System.Collections.Generic;
using Prisarix.OPS.FireSchema.Model;

namespace Prisarix.OPS.FireSchema.Generator;

public interface IOpsFireSchemaModelBuilder
{
	IReadOnlyList<OpsFireSchemaModel> BuildModel();
}
