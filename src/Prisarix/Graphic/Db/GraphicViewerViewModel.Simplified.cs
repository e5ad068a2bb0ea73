/*
 * Handles a preview simplified graphic kept next to the main one. Before each new simplification
 * the currently shown view is pushed to the undo service. Apply copies the preview into the main
 * view, Cancel drops it, and both clear the history. Undo steps back through the history.
 */
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.Graphic.Db
{
    partial class GraphicViewerViewModel
    {
        public void SetSimplifiedGraphic(IGraphicView simplifiedGraphic)
        {
            // Pushes the view shown now (the earlier preview, if any, otherwise the main view), so
            // each undo returns one step back.
            SaveCurrentGraphicState();

            if (SelectedDbGraphic != null)
            {
                SelectedDbGraphic.SimplifiedGraphicView = simplifiedGraphic;
                SaveChanges(false);
            }
        }

        public void ApplySimplifiedGraphic()
        {
            if (SelectedDbGraphic?.SimplifiedGraphicView != null)
            {
                SelectedDbGraphic.GraphicView = SelectedDbGraphic.SimplifiedGraphicView;
                _undoService.Purge();

                SaveChanges(false);
            }
        }
        
        public void CancelSimplifiedGraphic()
        {
            if (SelectedDbGraphic != null)
            {
                SelectedDbGraphic.SimplifiedGraphicView = null;
                _undoService.Purge();

                SaveChanges(false);
            }
        }
        
        public void UndoSimplifiedGraphic()
        {
            RestoreLastGraphicState();

            SaveChanges(false);
        }

        private void SaveCurrentGraphicState()
        {
            var currentGraphic = GraphicView;
            _undoService.Append(currentGraphic);
        }

        /// <summary>
        /// Example: select a graphic G, then simplify to s1 and to s2, so the stack holds G and s1.
        /// The first undo pops s1; the stack is not empty, so s1 becomes the preview. The second
        /// undo pops G; the stack is now empty, so the preview is cleared and the main view shows.
        /// </summary>
        private void RestoreLastGraphicState()
        {
            if (_undoService.TryPop(out IGraphicView graphicView))
            {
                if (SelectedDbGraphic != null)
                {
                    SelectedDbGraphic.SimplifiedGraphicView = _undoService.IsEmpty() ? null : graphicView;
                }
            }
        }
    }
}
