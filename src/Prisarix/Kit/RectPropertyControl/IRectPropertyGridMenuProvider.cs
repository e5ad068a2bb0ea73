using System.Collections.Generic;

namespace Prisarix.Kit.RectPropertyControl
{
    /// <summary>
    /// Интерфейс провайдера дополнительных кнопок для контрола со свойствами
    /// </summary>
    public interface IRectPropertyGridMenuProvider
    {
        /// <summary>
        /// Returns the buttons to add for the selected object; this may be a different set for each
        /// object.
        /// </summary>
        List<RectPropertyGridButtonCommandItem> GetToolStripItems(object selectedObject);
    }
}
