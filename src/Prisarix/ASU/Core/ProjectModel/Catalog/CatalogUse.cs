/*
 * Bundles three immutable arrays of project rows (node instances, cabinets and cabinet devices)
 * into one record.
 */
using Prisarix.ObjectLib.ASU.Db.Project;
using System.Collections.Immutable;

namespace Prisarix.ASU.Core.ProjectModel.Catalog;

public sealed record CatalogUse(ImmutableArray<DbAsuNodeInstance> Nodes,
                                ImmutableArray<DbAsuCabinet> Cabinets,
                                ImmutableArray<DbAsuCabinetDevice> Devices);
