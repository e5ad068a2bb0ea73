/*
 * Produces a read-only list of StringPropertyData for any object, paired with a model-object Guid.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.CAE.Project;

using Prisarix.Acad.ObjectsStuff;

public interface IObjectIdentificationPropertiesGenerator
{
	IReadOnlyList<StringPropertyData> GetProperties(object obj, Guid modelObjectId);
}
