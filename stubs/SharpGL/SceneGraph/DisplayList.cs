// Stand-in for SharpGL's DisplayList: a named list of recorded OpenGL calls.
namespace SharpGL.SceneGraph
{
    /// <summary>A display list: generated once, recorded between New and End, replayed by Call.</summary>
    public class DisplayList
    {
        /// <summary>Whether recording also draws.</summary>
        public enum DisplayListMode : uint
        {
            Compile = OpenGL.GL_COMPILE,
            CompileAndExecute = OpenGL.GL_COMPILE_AND_EXECUTE,
        }

        private uint _list;

        public void Generate(OpenGL gl)
        {
            _list = gl.GenLists(1);
        }

        public void New(OpenGL gl, DisplayListMode mode)
        {
            gl.NewList(_list, (uint)mode);
        }

        public void End(OpenGL gl)
        {
            gl.EndList();
        }

        public void Call(OpenGL gl)
        {
            gl.CallList(_list);
        }
    }
}
