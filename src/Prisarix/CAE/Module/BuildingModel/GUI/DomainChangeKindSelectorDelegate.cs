/*
 * Maps a changed property name to a sequence of DomainChangeKind values, which may be empty.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.GUI;

public delegate IEnumerable<DomainChangeKind> DomainChangeKindSelectorDelegate(string propertyName);
