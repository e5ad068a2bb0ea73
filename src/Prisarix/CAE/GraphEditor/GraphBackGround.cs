/*
 * Paints the graph's white background rectangle, with position and size from GraphContainer and no
 * outline; a null context draws nothing.
 */
using System.Windows;
using System.Windows.Media;

namespace Prisarix.CAE.GraphEditor
{
    public class GraphBackGround : GraphObject
	{
        public GraphBackGround( GraphContainer graphContainer ) : base(graphContainer) { }

	    public override void Draw(DrawingContext dc)
	    {
            if(dc != null)
                dc.DrawRectangle(Brushes.White, null, new Rect(GraphContainer.BackgroundStartPoint, GraphContainer.BackGroundSize));
	    }
    }
}
