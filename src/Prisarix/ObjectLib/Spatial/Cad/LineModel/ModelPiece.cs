/*
 * Holds one body piece, the middle point offset it is drawn at, and its view parts.
 */
using System.Collections.Immutable;

namespace Prisarix.ObjectLib.Spatial.Cad.LineModel;

using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Utils.Point3d;
using Prisarix.Acad;

internal sealed record ModelPiece(BodyPiece Piece, Point3d Middle, ImmutableArray<IViewPart> Parts);
