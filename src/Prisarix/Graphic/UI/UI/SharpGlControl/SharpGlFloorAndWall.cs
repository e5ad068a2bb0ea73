using JetBrains.Annotations;
using Prisarix.Common.Guard;
using SharpGL;
using SharpGL.SceneGraph;
using SharpGL.SceneGraph.Core;
using System.Xml.Serialization;

namespace Prisarix.Graphic.UI.UI.SharpGlControl;

/// <summary>
/// Class to create a floor and wall cube for testing purposes
/// </summary>
public class SharpGlFloorAndWall : SceneElement, IRenderable
{
    [XmlIgnore]
    private DisplayList _displayList;

    /// <summary>
    /// Constructor
    /// Sets the initial values for the floor and wall
    /// </summary>
    /// <param name="maxExtent">
    /// The maximum extent of the stored positions in each linear axis
    /// The order of the axis are as follows: X, Y, Z
    /// </param>
    public SharpGlFloorAndWall( float[] maxExtent )
        : this( maxExtent[0], maxExtent[1], maxExtent[2] )
    {
        Guard.ThrowIf.Argument.IsNull( maxExtent, nameof( maxExtent ) );
    }

    /// <summary>
    /// Constructor
    /// Sets the initial values for the floor and wall
    /// </summary>
    /// <param name="maxExtentX">
    /// The maximum extent of the stored positions in the X axis
    /// </param>
    /// <param name="maxExtentY">
    /// The maximum extent of the stored positions in the Y axis
    /// </param>
    /// <param name="maxExtentZ">
    /// The maximum extent of the stored positions in the Z axis
    /// </param>
    public SharpGlFloorAndWall( float maxExtentX,  float maxExtentY,  float maxExtentZ )
    {
        // The 0.5 margin keeps the planes larger than the data; each quad spans -AxisLength to
        // +AxisLength, so an X extent of 2 gives 2.5 and a floor 5 units wide.
        AxisLengthX = maxExtentX + 0.5f;
        AxisLengthY = maxExtentY + 0.5f;
        AxisLengthZ = maxExtentZ + 0.5f;
        Name = "Design Time SharpGlFloorAndWall";
    }

    /// <summary>
    /// The current length of the X linear axis
    /// </summary>
    public float AxisLengthX { get; set; }
    /// <summary>
    /// The current length of the Y linear axis
    /// </summary>
    public float AxisLengthY { get; set; }
    /// <summary>
    /// The current length of the Z linear axis
    /// </summary>
    public float AxisLengthZ { get; set; }

    #region IRenderable Implementation
    
    /// <summary>
    /// Implements the <see cref="IRenderable.Render"/> interface
    /// </summary>
    /// <param name="gl">The OpenGL object</param>
    /// <param name="renderMode">The current render mode</param>
    public void Render( OpenGL gl,  RenderMode renderMode )
    {
        // Nothing is drawn in any mode other than Design.
        if ( renderMode is not RenderMode.Design )
            return;

        if ( _displayList is null )
        {
            // CompileAndExecute draws while it records, so returning here keeps the first frame
            // from drawing the planes twice.
            CreateDisplayList( gl );
            return;
        }

        // Later frames replay the recorded list, so changes to the AxisLength properties after the
        // first design render are not shown.
        _displayList.Call( gl );
    }
    
    #endregion

    #region Create Methods

    /// <summary>
    /// Creates the display list
    /// </summary>
    /// <param name="gl">
    /// The OpenGL instance
    /// </param>
    private void CreateDisplayList( OpenGL gl )
    {
        _displayList = new DisplayList();
        _displayList.Generate( gl );
        _displayList.New( gl, DisplayList.DisplayListMode.CompileAndExecute );

        // These attributes are saved and restored inside the list, so every replay leaves the
        // caller's lighting, texturing, depth function and colour unchanged.
        gl.PushAttrib( OpenGL.GL_ENABLE_BIT | OpenGL.GL_DEPTH_BUFFER_BIT | OpenGL.GL_LINE_BIT | OpenGL.GL_CURRENT_BIT );
        gl.Disable( OpenGL.GL_LIGHTING );
        gl.Disable( OpenGL.GL_TEXTURE_2D );
        // GL_ALWAYS draws the planes whatever the depth buffer holds.
        gl.DepthFunc( OpenGL.GL_ALWAYS );
        gl.LineWidth( 1.5f );

        DrawFloorAndWall(gl);
        
        // The pop must come before End so the restore is recorded as part of the list.
        gl.PopAttrib();
        _displayList.End( gl );
    }

    /// <summary>
    /// Draws the floor and wall
    /// </summary>
    /// <param name="gl">The OpenGL object</param>
    private void DrawFloorAndWall( OpenGL gl )
    {
        DrawFloor( gl );
        DrawWall( gl );
    }

    /// <summary>
    /// Draws the floor
    /// </summary>
    /// <param name="gl">The OpenGL object</param>
    private void DrawFloor( OpenGL gl )
    {
        gl.Begin( OpenGL.GL_QUADS );

        // Alpha is 0.1; blending is not enabled here.
        gl.Color( 0.0f, 0.4f, 0.0f, 0.1f );
        // The floor lies in the z = 0 plane, spanning X and Y.
        gl.Vertex( AxisLengthX, AxisLengthY, 0.0f );
        gl.Vertex( -AxisLengthX, AxisLengthY, 0.0f );
        gl.Vertex( -AxisLengthX, -AxisLengthY, 0.0f );
        gl.Vertex( AxisLengthX, -AxisLengthY, 0.0f );
        
        gl.End();
    }

    /// <summary>
    /// Draws the wall
    /// </summary>
    /// <param name="gl">The OpenGL object</param>
    private void DrawWall( OpenGL gl )
    {
        gl.Begin( OpenGL.GL_QUADS );
        
        gl.Color( 0.0f, 0.0f, 0.4f, 0.1f );
        // The wall lies in the y = 0 plane, spanning X and Z.
        gl.Vertex( AxisLengthX, 0.0f, AxisLengthZ );
        gl.Vertex( -AxisLengthX, 0.0f, AxisLengthZ );
        gl.Vertex( -AxisLengthX, 0.0f, -AxisLengthZ );
        gl.Vertex( AxisLengthX, 0.0f, -AxisLengthZ );
        
        gl.End();
    }

    #endregion
}
