/*
 * Expands the prefab kit attached to a request into building model output, either as graphics
 * parts merged into the owner element or as one element per leaf kit item. Both paths compose the
 * owner transform with the kit's centering matrix. They then walk nested kit spaces depth-first
 * with an explicit stack, multiplying each instance matrix into the frame transform. A set of the
 * spaces on the current path detects a space nesting itself and throws KitRecursionException. In
 * separate-element mode, each leaf gets a SubId built from the element ids along its path,
 * reserved in a per-call set so ids do not repeat within one kit.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Db.Space;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;

[Component]
public sealed class KitBuildingModelFactory : IKitBuildingModelFactory
{
    private readonly IPrefabElementPropertiesObjectFactory _propertiesObjectFactory;

    public KitBuildingModelFactory(IPrefabElementPropertiesObjectFactory propertiesObjectFactory)
    {
        Guard.ThrowIf.Argument.IsNull(propertiesObjectFactory, nameof(propertiesObjectFactory));
        _propertiesObjectFactory = propertiesObjectFactory;
    }

    /// <summary>
    /// There are three outcomes. Without a kit, or with an empty one, the owner element gets its
    /// own view parts and is returned alone. In merge mode the kit graphics are appended to the
    /// owner and the owner is returned alone. Otherwise only the leaf kit elements are returned,
    /// without the owner element or its OwnerViewParts.
    /// </summary>
    public List<IBuildingModelObject> Resolve(PrefabModelRequest request, BuildingModelContext context)
    {
        Guard.ThrowIf.Argument.IsNull(request, nameof(request));
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));

        // A missing layer becomes a fresh AcadSystemLayer; only the separate-element path uses it.
        var layer = request.Layer ?? new AcadSystemLayer();
        var prefab = request.KitProvider?.DbPrefabRef;

        if (prefab == null || prefab.Items.Count == 0)
        {
            request.OwnerElement.ViewParts.AddRange(request.OwnerViewParts);
            return [request.OwnerElement];
        }

        // KitProvider is non-null here because prefab was read through it and is non-null.
        var prefabTransform = request.KitProvider.PrefabTransformation;

        if (context.MergeFittingsIntoSingleElement)
        {
            // Merge mode prefers MergeTransform and falls back to Transform.
            var mergeTransform = request.MergeTransform ?? request.Transform;
            request.OwnerElement.ViewParts.AddRange(CreateMergedSpaceKitViewParts(
                mergeTransform,
                prefabTransform,
                prefab));
            return [request.OwnerElement];
        }

        return CreateSpaceKitElements(
                request.Owner,
                layer,
                request.Transform,
                prefabTransform,
                prefab)
            .ToList();
    }

    private IReadOnlyList<IViewPart> CreateMergedSpaceKitViewParts(
        Matrix3d ownerTransform,
        ISpaceItemMatrix3d centeringMatrix,
        IDbSpace kitSpace)
    {
        // Only the origin is used afterwards; the axes are read because GetCoordinateSystem fills
        // all four.
        var ownerOrigin = default(Point3d);
        var ownerAxisX = default(Point3d);
        var ownerAxisY = default(Point3d);
        var ownerAxisZ = default(Point3d);
        ownerTransform.GetCoordinateSystem(ref ownerOrigin, ref ownerAxisX, ref ownerAxisY, ref ownerAxisZ);

        var baseTransform = BuildBaseTransform(ownerTransform, centeringMatrix);
        return CollectKitViewParts(ownerOrigin, baseTransform, kitSpace);
    }

    internal IReadOnlyList<IBuildingModelObject> CreateSpaceKitElements(
        IAcadObject owner,
        AcadSystemLayer layer,
        Matrix3d ownerTransform,
        ISpaceItemMatrix3d centeringMatrix,
        IDbSpace kitSpace)
    {
        var baseTransform = BuildBaseTransform(ownerTransform, centeringMatrix);

        return CollectKitElements(owner, layer, baseTransform, kitSpace);
    }

    private static Matrix3d BuildBaseTransform(Matrix3d ownerTransform, ISpaceItemMatrix3d centeringMatrix)
    {
        // Builds a matrix from the centering item's position and axes and multiplies it onto the
        // owner transform. The result is the starting frame transform of the root kit space.
        var kitRotation = new Matrix3d(
            centeringMatrix.Position,
            centeringMatrix.TransformationAxeX,
            centeringMatrix.TransformationAxeY,
            centeringMatrix.TransformationAxeZ);

        return ownerTransform * kitRotation;
    }

    private IReadOnlyList<IViewPart> CollectKitViewParts(
        Point3d ownerOrigin,
        Matrix3d baseTransform,
        IDbSpace space)
    {
        var result = new List<IViewPart>();
        var stack = new Stack<KitElementsFrame>();
        // Holds the spaces on the path from the root to the current frame, compared by reference.
        // A space may repeat in sibling branches but not beneath itself.
        var visitedStack = new HashSet<IDbSpace>(ReferenceEqualityComparer.Instance);

        stack.Push(new KitElementsFrame(space, baseTransform));

        // Each frame is peeked twice. The first visit pushes its nested spaces above it; when it
        // surfaces again they are all done, so it leaves the path set and is popped. Example: root
        // A holding B holding A throws when the inner A is peeked, because the outer A is still on
        // the path.
        while (stack.TryPeek(out var frame))
        {
            Guard.ThrowIf.Variable.IsNull(frame, nameof(frame));

            if (frame.Visited)
            {
                visitedStack.Remove(frame.Space);
                stack.Pop();
                continue;
            }

            frame.Visited = true;

            if (!visitedStack.Add(frame.Space))
            {
                throw new KitRecursionException(
                    $"Kit contains a recursive nesting: space {frame.Space.SpaceId} references itself through its own hierarchy.");
            }

            // Only element-item instances are read. Nested spaces are pushed, so they are handled
            // after this loop in reverse push order; leaf items with a valid view become parts.
            foreach (var instance in frame.Space.Instances.OfType<IDbSpaceItemInstance<IDbSpaceElementItem>>())
            {
                var nestedSpace = instance.Item.AsSpace();
                if (nestedSpace != null)
                {
                    var nestedTransform = frame.Transform * instance.TransformationMatrix;
                    stack.Push(new KitElementsFrame(nestedSpace, nestedTransform));
                    continue;
                }

                var provider = instance.Item.GraphicProvider;

                if (TryGetValidView(provider, out var view))
                {
                    var globalMatrix = frame.Transform * instance.TransformationMatrix;
                    var center = default(Point3d);
                    var axisX = default(Point3d);
                    var axisY = default(Point3d);
                    var axisZ = default(Point3d);
                    globalMatrix.GetCoordinateSystem(
                        ref center,
                        ref axisX,
                        ref axisY,
                        ref axisZ);

                    // Each part carries its own orientation as alpha/beta/gamma angles and its
                    // center as an offset from the owner origin, because all parts hang on the
                    // owner element.
                    var rotation = AlphaBetaGamaRotation.ConvertFromAxis(axisX, axisY, axisZ);

                    result.Add(new Acad.ViewParts.GraphicsViewPart(
                        true,
                        rotation.Alpha,
                        rotation.Beta,
                        rotation.Gamma)
                    {
                        GraphicsNameId = provider.GetViewBlockName(),
                        Center = center - ownerOrigin,
                        GraphicsEntities = view.AutoSelectSize
                            ? view.GraphicView.GetScaledView3D(provider).Entities
                            : view.GraphicView.Entities
                    });
                }
            }
        }

        return result;
    }

    private IReadOnlyList<IBuildingModelObject> CollectKitElements(
        IAcadObject owner,
        AcadSystemLayer layer,
        Matrix3d baseTransform,
        IDbSpace space)
    {
        var result = new List<IBuildingModelObject>();
        var stack = new Stack<KitElementsFrame>();
        var visitedStack = new HashSet<IDbSpace>(ReferenceEqualityComparer.Instance);
        // SubIds already handed out in this call. The set is shared across every nesting level, so
        // no two leaves of one kit get the same id.
        var usedSubIds = new HashSet<int>();

        stack.Push(new KitElementsFrame(space, baseTransform));

        while (stack.TryPeek(out var frame))
        {
            Guard.ThrowIf.Variable.IsNull(frame, nameof(frame));

            if (frame.Visited)
            {
                visitedStack.Remove(frame.Space);
                stack.Pop();
                continue;
            }

            frame.Visited = true;

            if (!visitedStack.Add(frame.Space))
            {
                throw new KitRecursionException(
                    $"Kit contains a recursive nesting: space {frame.Space.SpaceId} references itself through its own hierarchy.");
            }

            foreach (var instance in frame.Space.Instances.OfType<IDbSpaceItemInstance<IDbSpaceElementItem>>())
            {
                var elementId = instance.Item.ElementId;
                // Parent hash times PathHashMultiplier plus the element id. It is computed for
                // nested spaces too, so their children inherit the accumulated path.
                var pathHash = AppendToHash(frame.PathHash, elementId);

                var nestedSpace = instance.Item.AsSpace();
                if (nestedSpace != null)
                {
                    var nestedTransform = frame.Transform * instance.TransformationMatrix;
                    stack.Push(new KitElementsFrame(nestedSpace, nestedTransform, pathHash, isRoot: false));
                    continue;
                }

                // Root leaves use their element id. Example: root space item 3 holds leaf 5, so
                // the path hash is 3*1000003+5 = 3000014, and setting the sign bit gives
                // -2144483634.
                var candidateSubId = frame.IsRoot
                    ? elementId
                    : pathHash | NestedSubIdFlag;
                // The id is reserved before the view check, so a leaf skipped for lacking a view
                // still uses up its id.
                var subId = ReserveSubId(candidateSubId, pathHash, usedSubIds);

                var element = CreateSpaceKitElement(owner, layer, frame.Transform, instance, subId);
                if (element != null)
                {
                    result.Add(element);
                }
            }
        }

        return result;
    }

    // Nested elements get a SubId derived from their full path hash. When the
    // candidate is 0 or already taken, salted path hashes are tried until a
    // free one is found.
    private static int ReserveSubId(int candidateSubId, int pathHash, HashSet<int> usedSubIds)
    {
        var subId = candidateSubId;
        var salt = 1;

        // Salted ids all carry the sign bit, so they are never 0 and the loop stops at the first
        // free value. Example: root element id 7 seen twice gets 7, then 7*1000003+1 with the sign
        // bit set.
        while (subId == 0 || !usedSubIds.Add(subId))
        {
            subId = AppendToHash(pathHash, salt) | NestedSubIdFlag;
            salt++;
        }

        return subId;
    }

    private static int AppendToHash(int hash, int value)
    {
        return (hash * PathHashMultiplier) + value;
    }

    private IBuildingModelObject? CreateSpaceKitElement(
        IAcadObject owner,
        AcadSystemLayer layer,
        Matrix3d baseTransform,
        IDbSpaceItemInstance<IDbSpaceElementItem> instance,
        int subId)
    {
        var provider = instance.Item.GraphicProvider;

        // Leaves without a usable 3D view produce no element and return null, which the caller
        // drops.
        if (!TryGetValidView(provider, out var view))
        {
            return null;
        }

        // Orientation lives on the element: its axes and center come from the composed matrix, so
        // its single view part stays unrotated at zero offset.
        var element = new ElementModel(owner, new ElementModelDwgViewCreator())
        {
            Layer = layer,
            HasFinalOrientation = true
        };

        // Properties are attached only when the provider is also a database object, and the
        // reserved SubId is passed with it.
        if (provider is IDbObject dbProvider)
        {
            element.PropertiesObject = _propertiesObjectFactory.Create(
                dbProvider,
                subId);
        }

        var globalMatrix = baseTransform * instance.TransformationMatrix;
        var center = default(Point3d);
        var axisX = default(Point3d);
        var axisY = default(Point3d);
        var axisZ = default(Point3d);
        globalMatrix.GetCoordinateSystem(
            ref center,
            ref axisX,
            ref axisY,
            ref axisZ);

        element.ViewParts.Add(BuildGraphicsViewPart(provider, view));
        element.AxisX = axisX;
        element.AxisY = axisY;
        element.AxisZ = axisZ;
        element.Center = center;

        return element;
    }

    /// <summary>
    /// With AutoSelectSize the entities come from a view scaled for the provider; otherwise they
    /// are the stored view's entities as they are.
    /// </summary>
    private static Acad.ViewParts.GraphicsViewPart BuildGraphicsViewPart(
        IDbGraphicProvider graphicProvider,
        IDbGraphic view)
    {
        return new Acad.ViewParts.GraphicsViewPart(
            true,
            0,
            0,
            0)
        {
            GraphicsNameId = graphicProvider.GetViewBlockName(),
            Center = Point3d.Zero,
            GraphicsEntities = view.AutoSelectSize
                ? view.GraphicView.GetScaledView3D(graphicProvider).Entities
                : view.GraphicView.Entities
        };
    }

    private static bool TryGetValidView(IDbGraphicProvider? graphicProvider, out IDbGraphic view)
    {
        // Returns false for a null provider, no 3D view, no graphic view or an empty entity list;
        // view may be null when false.
        view = graphicProvider?.Db3dView;

        return view?.GraphicView != null && !view.GraphicView.Entities.IsEmpty();
    }

    // Root frames start with an empty path hash; nested frames carry their
    // accumulated path so descendant SubIds can be derived from the full path.
    private sealed class KitElementsFrame(
        IDbSpace space,
        Matrix3d transform,
        int pathHash,
        bool isRoot)
    {
        /// <summary>
        /// Root frame: path hash 0 and IsRoot true, so its leaves take their element id directly as
        /// SubId.
        /// </summary>
        public KitElementsFrame(IDbSpace space, Matrix3d transform)
            : this(space, transform, 0, true)
        {
        }

        public IDbSpace Space { get; } = space;

        public Matrix3d Transform { get; } = transform;

        public int PathHash { get; } = pathHash;

        public bool IsRoot { get; } = isRoot;

        /// <summary>
        /// Set on the first peek. A second peek means every nested frame pushed above it has
        /// already been popped.
        /// </summary>
        public bool Visited { get; set; }
    }

    // Constants for the nested SubId scheme. NestedSubIdFlag sets the sign bit
    // of path-derived ids; PathHashMultiplier mixes element ids into the path hash.
    private const int NestedSubIdFlag = unchecked((int)0x80000000);
    private const int PathHashMultiplier = 1000003;
}
