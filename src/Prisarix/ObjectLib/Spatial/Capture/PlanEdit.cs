#nullable enable

using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Capture
{
  /// <summary>
  /// One committed change to an object on a level's plan — a place moved on the sheet, for
  /// instance.
  /// </summary>
  /// <remarks>
  /// It holds the subject rather than just its key, because the subject is what knows how to
  /// carry the change out and how to come back (<see cref="PlanSubject"/>).
  /// <para>
  /// Which frame a given change is logged in is up to the <c>PlanSubject</c>; poses are
  /// compared with a tolerance rather than for equality.
  /// </para>
  /// </remarks>
  /// <param name="Before">The logged pose before the change, or <c>null</c> for none.</param>
  /// <param name="After">The logged pose it produced, or <c>null</c> for none.</param>
  /// <param name="Subject">The object the change was made to.</param>
  internal sealed record PlanEdit(PlanPose? Before, PlanPose? After, PlanSubject Subject)
  {
    /// <summary>Identity of the object the change was made to.</summary>
    public SpatialKey Key => Subject.Key;

    /// <summary>
    /// Tells whether this edit logged a change with <paramref name="pose"/> on either side —
    /// its before or its after — which is what a caller needs when it has been handed a pose
    /// and wants to know whether a current change came from an edit of its own.
    /// </summary>
    /// <remarks>
    /// On either side rather than the after alone, because an undone change reports the pose
    /// it came from. Neither side is an equality test.
    /// </remarks>
    public bool Knows(PlanPose? pose) => Matches(Before, pose) || Matches(After, pose);

    /// <summary>Tells whether the model's report of a subject's <paramref name="pose"/> is, side
    /// by side with what a change logged, the same pose — an absent side matching an absent
    /// pose, two present ones matching when they are near. The two sides of an edit are
    /// compared the same way, which is what <see cref="Knows"/> does for its pair.</summary>
    internal static bool Matches(PlanPose? logged, PlanPose? pose) =>
      logged is { } a ? pose is { } b && a.IsNear(b) : pose is null;
  }
}
