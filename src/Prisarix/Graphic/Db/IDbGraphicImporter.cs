/*
 * Turns a file into an IGraphicView, with separate entry points for IFC, STEP and 3DS files; the
 * IFC and STEP variants also take a WPF Window as the owner of their progress bar.
 */
using System.Windows;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.Graphic.Db
{
    public interface IDbGraphicImporter
    {
        IGraphicView ImportFromFile(string filePath);
        IGraphicView ImportIfc(string filePath, Window progressBarOwnerWindow);
        IGraphicView ImportIfcByTaskRun(string filePath, Window progressBarOwnerWindow);
        IGraphicView ImportStep(string filePath, Window progressBarOwnerWindow);
        IGraphicView Import3Ds(string filePath);
    }
}
