// Stand-in for SharpGL's OpenGL class: keeps the state the callers change instead of drawing through a GL context.
using System;
using System.Collections.Generic;

namespace SharpGL
{
    /// <summary>
    /// The OpenGL entry points the parts call, without a rendering context: the state they set is
    /// kept, and between <see cref="NewList"/> and <see cref="EndList"/>
    /// the calls are recorded so that <see cref="CallList"/> plays them back.
    /// </summary>
    public class OpenGL
    {
        public const uint GL_CURRENT_BIT = 0x00000001;
        public const uint GL_LINE_BIT = 0x00000004;
        public const uint GL_DEPTH_BUFFER_BIT = 0x00000100;
        public const uint GL_ENABLE_BIT = 0x00002000;
        public const uint GL_QUADS = 0x0007;
        public const uint GL_ALWAYS = 0x0207;
        public const uint GL_LIGHTING = 0x0B50;
        public const uint GL_TEXTURE_2D = 0x0DE1;
        public const uint GL_COMPILE = 0x1300;
        public const uint GL_COMPILE_AND_EXECUTE = 0x1301;

        private readonly Dictionary<uint, List<Action<OpenGL>>> _lists = new Dictionary<uint, List<Action<OpenGL>>>();
        private readonly Stack<Action> _attributes = new Stack<Action>();
        private readonly HashSet<uint> _enabled = new HashSet<uint>();
        private List<Action<OpenGL>> _recording;
        private bool _executeWhileRecording = true;
        private uint _depthFunction = 0x0201;
        private float _lineWidth = 1f;
        private float[] _color = { 1f, 1f, 1f, 1f };
        private int _vertexCount;
        private uint _nextList = 1;
        private int _matrixDepth;
        private float[] _matrix = { 1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f };
        private readonly Stack<float[]> _matrices = new Stack<float[]>();
        private int _primitive = -1;

        public void PushMatrix() => Do(gl =>
        {
            gl._matrices.Push((float[])gl._matrix.Clone());
            gl._matrixDepth++;
        });

        public void PopMatrix() => Do(gl =>
        {
            if (gl._matrixDepth == 0)
            {
                throw new InvalidOperationException("The matrix stack is empty.");
            }
            gl._matrix = gl._matrices.Pop();
            gl._matrixDepth--;
        });

        /// <summary>Multiplies the current matrix by <paramref name="matrix"/> (16 values, column by column).</summary>
        public void MultMatrix(float[] matrix)
        {
            if (matrix == null || matrix.Length != 16)
            {
                throw new ArgumentException("A matrix of 16 values is expected.", nameof(matrix));
            }
            var m = (float[])matrix.Clone();
            Do(gl =>
            {
                var product = new float[16];
                for (int column = 0; column < 4; column++)
                {
                    for (int row = 0; row < 4; row++)
                    {
                        float sum = 0f;
                        for (int k = 0; k < 4; k++)
                        {
                            sum += gl._matrix[k * 4 + row] * m[column * 4 + k];
                        }
                        product[column * 4 + row] = sum;
                    }
                }
                gl._matrix = product;
            });
        }

        /// <summary>Saves the state groups the mask names; <see cref="PopAttrib"/> puts them back.</summary>
        public void PushAttrib(uint mask) => Do(gl => gl._attributes.Push(gl.Snapshot(mask)));

        public void PopAttrib() => Do(gl => gl._attributes.Pop()());

        public void Disable(uint capability) => Do(gl => gl._enabled.Remove(capability));

        public void DepthFunc(uint func) => Do(gl => gl._depthFunction = func);

        public void LineWidth(float width) => Do(gl => gl._lineWidth = width);

        public void Begin(uint mode) => Do(gl =>
        {
            gl._primitive = (int)mode;
            gl._vertexCount = 0;
        });

        public void End() => Do(gl => gl._primitive = -1);

        public void Color(float red, float green, float blue, float alpha) => Do(gl => gl._color = new[] { red, green, blue, alpha });

        /// <summary>
        /// Nothing is drawn, unlike SharpGL, which passes Begin, Vertex and End to the GL context;
        /// here they only track the primitive and count vertices.
        /// </summary>
        public void Vertex(float x, float y, float z) => Do(gl => gl._vertexCount++);

        /// <summary>Reserves a range of display list names and returns the first.</summary>
        public uint GenLists(int range)
        {
            // A range of 0 still returns a name here, whereas OpenGL returns 0 and creates no
            // list.
            uint first = _nextList;
            _nextList += (uint)range;
            return first;
        }

        /// <summary>Starts recording the named list.</summary>
        public void NewList(uint list, uint mode)
        {
            _recording = new List<Action<OpenGL>>();
            _lists[list] = _recording;
            _executeWhileRecording = mode == GL_COMPILE_AND_EXECUTE;
        }

        /// <summary>Stops recording.</summary>
        public void EndList()
        {
            _recording = null;
        }

        /// <summary>Plays back a recorded list.</summary>
        public void CallList(uint list)
        {
            if (_lists.TryGetValue(list, out var calls))
            {
                foreach (var call in calls)
                {
                    // A CallList made while recording copies the inner list's calls into the new
                    // list, so redefining the inner list later changes nothing; OpenGL records the
                    // call by name.
                    Do(call);
                }
            }
        }

        /// <summary>
        /// Only the enabled set, depth function, line width and color come back on pop, and other
        /// mask bits are ignored; OpenGL restores every attribute group the mask names.
        /// </summary>
        private Action Snapshot(uint mask)
        {
            var enabled = new HashSet<uint>(_enabled);
            var depthFunction = _depthFunction;
            var lineWidth = _lineWidth;
            var color = _color;
            return () =>
            {
                if ((mask & GL_ENABLE_BIT) != 0)
                {
                    _enabled.Clear();
                    _enabled.UnionWith(enabled);
                }
                if ((mask & GL_DEPTH_BUFFER_BIT) != 0)
                {
                    _depthFunction = depthFunction;
                }
                if ((mask & GL_LINE_BIT) != 0)
                {
                    _lineWidth = lineWidth;
                }
                if ((mask & GL_CURRENT_BIT) != 0)
                {
                    _color = color;
                }
            };
        }

        private void Do(Action<OpenGL> call)
        {
            if (_recording != null)
            {
                _recording.Add(call);
                if (!_executeWhileRecording)
                {
                    return;
                }
            }
            call(this);
        }
    }
}
