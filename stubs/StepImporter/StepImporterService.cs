// A plain stand-in for the STEP importer that DbGraphicImporter calls and that no file of the tree holds. Reading
// the shapes of a STEP file (.stp, .step) and making their triangles needs a CAD kernel (a solid modeller for the
// file's boundary representations) that no package registry serves, and would far outgrow its one caller; so this
// stand-in reads no file and says so, which the importer shows as a file it cannot read. Compiled into the library,
// not a project of its own: it gives the library's own graphic view type.
using System;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.Graphic.Services
{
    public sealed class StepImporterService
    {
        public IGraphicView Import(string filePath) =>
            throw new NotSupportedException($"Reading a STEP file needs a CAD kernel, which this build does not have: {filePath}");
    }
}
