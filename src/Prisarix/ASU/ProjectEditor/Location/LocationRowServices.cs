/*
 * Pairs row services with project plans for location tree rows.
 */
using Prisarix.ASU.ProjectEditor.Roles;

namespace Prisarix.ASU.ProjectEditor.Location;

public sealed record LocationRowServices ( RowServices Rows, IProjectPlans Plans );
