/*
 * Holds a read-only list of projection images.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Prisarix.Graphic.Db;

public sealed class ProjectionImages
{
    public IReadOnlyList<ImageSource> Images { get; set; }
}
