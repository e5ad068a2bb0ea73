/*
 * Converts each space the importer reports into a space view, eagerly materializing the results
 * into a read-only list.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.Graphic.Services;

public sealed class IfcSpaceImportService
{
	public IEnumerable<IIfcSpaceView> Import( [NotNull] IIfcImporter ifcImporter )
	{
		return ifcImporter.Spaces().Select( ifcImporter.ToSpaceView ).ToList().AsReadOnly();
	}
}
