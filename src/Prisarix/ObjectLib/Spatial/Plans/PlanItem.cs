using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Plans;

/// <summary>
/// Élément de dessin d'un plan : clé, position en espace feuille, apparence,
/// volume éventuel, empreinte et hauteur.
/// </summary>
public sealed record PlanItem(SpatialKey Key, PlanPose Pose, PlaceLook Look, PlanBody? Body, string Hash, double Height = 0);
