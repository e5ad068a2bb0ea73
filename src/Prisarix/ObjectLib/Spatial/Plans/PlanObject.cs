using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ObjectLib.Spatial.Plans;

/// <summary>
/// Objet de dessin publié : identifiant, clé de dessin et empreinte de dessin.
/// </summary>
public readonly record struct PlanObject<TId>(TId Id, SpatialKey Key, string Hash);
