using System.Windows.Media;
using System.Windows.Media.Media3D;

using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.RayTracing;

/// <summary>Point reachability test.</summary>
public class RayHitTester : IHitTester
{
    /// <summary>Initializes the reachability test with a collection of geometric objects.</summary>
    /// <param name="parameters">Object collection.</param>
    public RayHitTester(RayHitModel parameters)
    {
        Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

        ModelContainer = new()
        {
            Content = new Model3DGroup()
        };

        // With no children collection there is nothing to add, and every test then reports
        // reachable.
        Model3DCollection models = ModelContent.Children;
        if (models == null)
        {
            return;
        }

        foreach (Model3D content in parameters.Models)
        {
            models.Add(content);
        }
    }

    /// <summary>Initializes the collection of geometric objects and test result flags.</summary>
    /// <param name="originPoint">Reference point.</param>
    private void Initialize(Point3d originPoint)
    {
        _originPoint = originPoint;
        _overlapped = false;
        _reachablePoint = Point3d.Invalid;
    }

    private ModelVisual3D ModelContainer { get; }

    /// <summary>
    /// Content is always set to a Model3DGroup in the constructor, so the cast holds.
    /// </summary>
    private Model3DGroup ModelContent => (Model3DGroup)(ModelContainer.Content ?? throw new System.NullReferenceException());

    /// <inheritdoc />
    public virtual bool IsPointReachable(Point3d originPoint, Point3d testingPoint)
    {
        Initialize(originPoint);

        Point3D origin = ConvertToPoint3D(_originPoint);
        _testingPoint = testingPoint;
        Vector3D direction = new(_testingPoint.X - origin.X, _testingPoint.Y - origin.Y, _testingPoint.Z - origin.Z);

        RayHitTestParameters hitParameters = new(origin, direction);
        // The direction has the full segment length, and the callback keeps only hits nearer than
        // that length.
        VisualTreeHelper.HitTest(ModelContainer, null, IsOverlappedCallback, hitParameters);
        return _overlapped is false;
    }

    /// <summary>Gets the nearest point of the hypothetical ray that intersects the point collection.</summary>
    /// <param name="originPoint">Ray start point.</param>
    /// <param name="direction">Ray direction.</param>
    /// <param name="reachablePoint">Output. The point nearest to the ray start but not nearer than it.</param>
    /// <returns><see langword="true" /> if the ray intersects the collection otherwise <see langword="false" />.</returns>
    public bool TryGetRayIntersection(Point3d originPoint, Point3d direction, out Point3d reachablePoint)
    {
        Initialize(originPoint);

        Point3D origin = ConvertToPoint3D(_originPoint);
        Vector3D targetDirection = new(direction.X, direction.Y, direction.Z);
        RayHitTestParameters hitParameters = new(origin, targetDirection);

        VisualTreeHelper.HitTest(ModelContainer, null, GetPointCallback, hitParameters);
        reachablePoint = _reachablePoint;
        return reachablePoint.IsInvalid is false;
    }

    /// <summary>Converts a point from user format to WPF format.</summary>
    /// <param name="point">Point in user format.</param>
    /// <returns>Point in WPF format.</returns>
    private static Point3D ConvertToPoint3D(Point3d point) => new(point.X, point.Y, point.Z);

    private HitTestResultBehavior GetPointCallback(HitTestResult result)
    {
        if (result is RayMeshGeometry3DHitTestResult target)
        {
            // Keeps the nearest hit across all callbacks. The first hit is always taken.
            if (_reachablePoint.IsInvalid || target.DistanceToRayOrigin < (_reachablePoint - _originPoint).Length())
            {
                _reachablePoint = ConvertToPoint3D(target.PointHit);
            }
        }

        return HitTestResultBehavior.Continue;
    }

    /// <summary>Converts a point from WPF format to user format.</summary>
    /// <param name="point">Point in WPF format.</param>
    /// <returns>Point in user format.</returns>
    private Point3d ConvertToPoint3D(Point3D point) => new(point.X, point.Y, point.Z);

    /// <summary>Tests intersection between the ray and the object list.</summary>
    /// <param name="result">Intersection result.</param>
    /// <returns>Action to apply.</returns>
    private HitTestResultBehavior IsOverlappedCallback(HitTestResult result)
    {
        if (result is RayMeshGeometry3DHitTestResult target)
        {
            // Hits beyond the testing point lie past the segment and do not block it.
            double segmentLimit = (_testingPoint - _originPoint).Length();
            if (target.DistanceToRayOrigin < segmentLimit)
            {
                _overlapped = true;
            }
        }

        // Stops at the first blocking hit, because one is enough.
        return _overlapped ? HitTestResultBehavior.Stop : HitTestResultBehavior.Continue;
    }

    /// <summary>Gets the bounds of the model geometry in the CAD coordinate system.</summary>
    public Rect3D GetModelBounds() => ModelContent.Bounds;

    private bool _overlapped;
    private Point3d _testingPoint;
    private Point3d _originPoint;
    private Point3d _reachablePoint;
}
