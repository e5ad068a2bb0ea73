namespace Prisarix.Common.ValueObjects.Geometry.Projection.Occlusion;

/// <summary>
///     Defines a handler for processing triangle data stored in a Structure-of-Arrays (SoA) format.
/// </summary>
/// <typeparam name="TContext">The type of context parameter used during triangle processing.</typeparam>
internal interface ISoATriangleHandler<in TContext>
{
    /// <summary>
    ///     Processes triangles stored in a Structure-of-Arrays (SoA) layout.
    /// </summary>
    /// <param name="triangles">Structure-of-arrays triangle collection to process.</param>
    /// <param name="context">User-defined context passed by the caller.</param>
    /// <returns>
    ///     <c>true</c> to continue processing; <c>false</c> to stop immediately.
    /// </returns>
    bool Handle(SoATriangles triangles, TContext context);
}
