using System.Drawing;

namespace Prisarix.Studio.Forms.Docking
{
    /// <summary>
    /// Горячая зона: область экрана, попадая в которую курсор перетаскиваемого окна показывает, куда окно
    /// будет закреплено, и с каким размером.
    /// </summary>
    public class HotZone
    {
        /// <param name="hotArea">Область экрана, в которой действует зона (экранные координаты).</param>
        /// <param name="newSize">Прямоугольник, который займёт окно, закреплённое через эту зону (экранные координаты).</param>
        public HotZone(Rectangle hotArea, Rectangle newSize)
        {
            HotArea = hotArea;
            NewSize = newSize;
        }

        /// <summary>
        /// Область экрана, в которой действует зона.
        /// </summary>
        public Rectangle HotArea { get; }

        /// <summary>
        /// Прямоугольник, который займёт окно после закрепления через зону.
        /// </summary>
        public Rectangle NewSize { get; }
    }
}
