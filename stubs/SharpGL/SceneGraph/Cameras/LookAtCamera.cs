// Stand-in for SharpGL's cameras: where the eye is and where it looks.
namespace SharpGL.SceneGraph.Cameras
{
    /// <summary>A camera at a position.</summary>
    public abstract class Camera
    {
        public Vertex Position { get; set; } = new Vertex(-10, -10, -10);
    }

    /// <summary>A camera with a perspective projection.</summary>
    public class PerspectiveCamera : Camera
    {
        public double FieldOfView { get; set; } = 60;
    }

    /// <summary>A perspective camera aimed at a target, its up direction given.</summary>
    public class LookAtCamera : PerspectiveCamera
    {
        public Vertex Target { get; set; } = new Vertex(0, 0, 0);

        public Vertex UpVector { get; set; } = new Vertex(0, 0, 1);
    }
}
