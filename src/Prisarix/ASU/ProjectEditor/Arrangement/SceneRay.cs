using System.Windows.Media.Media3D;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// A ray in model space: where it begins, and the way it goes.
/// </summary>
public readonly record struct SceneRay(Point3D From, Vector3D Along);
