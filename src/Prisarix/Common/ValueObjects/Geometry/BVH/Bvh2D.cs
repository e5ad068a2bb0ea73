#nullable enable
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Geometry.Projection;
using Prisarix.Extensions;
namespace Prisarix.Common.ValueObjects.Geometry.BVH;

/// <summary>
/// Spatial index over 2D extents. Every value maps to exactly one leaf through _valuesToNodes, so
/// Count and Contains never walk the tree. Stored boxes are the caller's boxes grown by the
/// tolerance on every side.
/// </summary>
[PublicAPI]
public sealed class Bvh2D<T>
{
   private readonly double _intersectionTolerance;
   private readonly Dictionary<T, BvhNode2D<T>> _valuesToNodes = new();

   [Obsolete("Use property Root instead")] private BvhNode2D<T>? _root;

   public Bvh2D() : this(Meter.Zero)
   {
      
   }
      
   public Bvh2D(Meter intersectionTolerance)
   {
      // Kept as a plain double so the grow step in ToUntypedBoundingBoxWithTolerance needs no unit
      // conversion per item.
      _intersectionTolerance = intersectionTolerance.ValueInMeter();
   }

   public Bvh2D(IEnumerable<BvhValue2D<T>> values) : this(values, Meter.Zero)
   {
   }
   
   public Bvh2D(IEnumerable<BvhValue2D<T>> values, Meter intersectionTolerance) : this(intersectionTolerance)
   {
      Guard.ThrowIf.Argument.IsNull(values);
            
      // Boxes are grown by the tolerance once, before partitioning, so leaf boxes match those
      // produced later by Add and AddOrUpdate.
      using var valuesHandler = ListPool<BvhUntypedValue2D<T>>.Instance.GetHandler(out var untypedValues);
      foreach (var (value, boundingBox) in values)
      {
         untypedValues.Add(new BvhUntypedValue2D<T>(value, ToUntypedBoundingBoxWithTolerance(in boundingBox)));
      }
      if (untypedValues.Count == 0)
      {
         return;
      }
      if (untypedValues.Count == 1)                                 
      {                                                                            
         var single = untypedValues[0];
         // A single value becomes the root leaf directly; the split loop below needs at least two
         // entries to build an inner node.
         Root = CreateAndRememberLeafNode(single.Value, in single.BoundingBox);             
         return;                                                                   
      }
            
      using var stackHandler = StackPool<(BvhNode2D<T> Node, NonEmptyBvhValuesListSegment2D<T> Values)>.Instance.GetHandler(out var processingStack);
      using var nodesHandler = StackPool<BvhNode2D<T>>.Instance.GetHandler(out var allNodes);
      // A tree with n leaves has 2n - 1 nodes, so n is a lower bound on what this stack will hold.
      allNodes.EnsureCapacity(untypedValues.Count);
      Root = new BvhNode2D<T>();
      processingStack.Push((Root, new NonEmptyBvhValuesListSegment2D<T>(untypedValues)));
      allNodes.Push(Root);
      while (processingStack.Count > 0)
      {
         var (node, entries) = processingStack.Pop();
         if (entries.Count == 1)
         {
            SetupAndRememberLeafNode(node, entries[0]);
         }
         else
         {
            // Two entries always split one and one. For more, the split index comes from a median
            // partition along the wider axis of the centers.
            var splitIndex = entries.Count == 2 ? 1 : SplitCentersAlongGreatestAxis(in entries);
            // When every center lies on one side of the boundary (e.g. identical boxes), one side
            // would be empty and the loop would never end, so the segment is halved instead.
            if (splitIndex is 0 || splitIndex == entries.Count)
            {
               splitIndex = entries.Count / 2;
            }

            var (first, second) = entries.SplitAt(splitIndex);
            node.FirstChild = new BvhNode2D<T>();
            node.SecondChild = new BvhNode2D<T>();
                  
            processingStack.Push((node.FirstChild, first));
            processingStack.Push((node.SecondChild, second));
                  
            allNodes.Push(node.FirstChild);
            allNodes.Push(node.SecondChild);
         }
      }

      // Nodes are popped in reverse creation order, so children are refitted before their parents.
      // Each inner node's box then covers both finished children.
      while (allNodes.TryPop(out var node))
      {
         node.InvalidateBoundingBox();
      }
   }

   internal BvhNode2D<T>? Root
   {
      get => _root;
      private set
      {
         _root = value;
         // The root must have no parent; RemoveNode and InsertNode treat a null Parent as meaning
         // "this is the root".
         _root?.ResetParent();
      }
   }

   public int Count => _valuesToNodes.Count;

   public IEnumerable<T> Values => _valuesToNodes.Keys;
   
   [Pure]
   public bool Contains(T value) => _valuesToNodes.ContainsKey(value);

   [Pure]
   public bool TryGetBoundingBox(T value, out BoundingBox2D boundingBox)
   {
      if (!_valuesToNodes.TryGetValue(value, out var node))
      {
         boundingBox = default;
         return false;
      }
      boundingBox = node.BoundingBox.ToBoundingBox2D();
      return true;
   }

   [Pure]
   public bool TryGetSceneBoundingBox(out BoundingBox2D boundingBox)
   {
      if (Root is null)
      {
         boundingBox = default;
         return false;
      }
      boundingBox = Root.BoundingBox.ToBoundingBox2D();
      return true;
   }
   
   /// <summary>
   /// Clears all values from the BVH tree, effectively resetting it to its initial state.
   /// </summary>
   /// <remarks>
   /// This method removes all root nodes and clears the values-to-nodes mapping in the BVH tree.
   /// After calling this method, the BVH tree will be empty and ready to accept new values.
   /// </remarks>
   public void Clear()
   {
      Root = null;
      _valuesToNodes.Clear();
   }

   /// <summary>
   /// Adds a new value with its corresponding bounding box to the Bvh2D tree.
   /// </summary>
   /// <param name="value">The value to add to the tree.</param>
   /// <param name="boundingBox">The bounding box encapsulating the value in 2D space. Must not be <see cref="BoundingBox2D.None"/>.</param>
   /// <exception cref="ArgumentNullException">Thrown when <paramref name="value"/> is <see langword="null"/>.</exception>
   /// <exception cref="ArgumentException">Thrown when <paramref name="boundingBox"/> is uninitialized. <paramref name="boundingBox"/> must not be <see cref="BoundingBox2D.None"/>.</exception>
   public void Add(T value, in BoundingBox2D boundingBox)
   {
      Guard.ThrowIf.Argument.IsNull(value);
      Guard.ThrowIf.Argument.IsStructNotInitialized(!boundingBox.IsNone());
      
      var nodeToInsert = CreateAndRememberLeafNode(value, ToUntypedBoundingBoxWithTolerance(in boundingBox));

      if (Root is null)
      {
         Root = nodeToInsert;
      }
      else
      {
         InsertNode(Root, nodeToInsert);
      }
   }

   /// <summary>
   /// Inserts a new node into the Bvh2D tree by merging with an existing node.
   /// </summary>
   /// <param name="root">The root node of the Bvh2D tree.</param>
   /// <param name="nodeToInsert">The node to be inserted into the Bvh2D tree.</param>
   /// <example>
   /// Parent node must be None before inserting.
   /// </example>
   private void InsertNode(BvhNode2D<T> root, BvhNode2D<T> nodeToInsert)
   {
      // Picks the existing subtree whose box grows least when the new box is added. A sibling is
      // then placed over it.
      var nodeToMergeWith = FindNodeToMergeWith(root, nodeToInsert.BoundingBox);
      var originalParent = nodeToMergeWith.Parent!;
      var mergedNode = new BvhNode2D<T>(nodeToInsert, nodeToMergeWith);
      // A null parent means the merge target was the root, so the new inner node becomes the root.
      if (originalParent is null) // If nodeToMergeWith is the root
      {
         Root = mergedNode;
      }
      else
      {
         originalParent.ReplaceChild(nodeToMergeWith, mergedNode);
         // Ancestors still hold boxes from before the merge and must be grown to cover the new
         // leaf.
         InvalidateBoundingBoxesToRoot(originalParent);
      }
   }

   /// <summary>
   /// Removes a value from the Bvh2D spatial tree.
   /// </summary>
   /// <param name="value">The value to remove.</param>
   /// <returns>True if the value is successfully removed; otherwise, false.</returns>
   public bool Remove(T value)
   {
      Guard.ThrowIf.Argument.IsNull(value);

      if (!_valuesToNodes.Remove(value, out var node))
      {
         return false;
      }
      // The dictionary entry is removed first; RemoveNode only detaches the leaf from the tree.
      RemoveNode(node);
      return true;
   }

   /// <summary>
   /// Removes a node from the Bvh2D spatial tree.
   /// </summary>
   /// <param name="node">The node to be removed.</param>
   private void RemoveNode(BvhNode2D<T> node)
   {
      var originalParent = node.Parent;
      if (originalParent is null)
      {
         Root = null;
         return;
      }

      // The parent loses one of its two children, so it is dropped and the sibling moves up into
      // its place. This keeps every inner node at exactly two children.
      var anotherChild = originalParent.GetAnotherChild(node);
      var grandParent = originalParent.Parent;    
      if (grandParent is null)
      {
         Root = anotherChild;
      }
      else
      {
         grandParent.ReplaceChild(originalParent, anotherChild);
         InvalidateBoundingBoxesToRoot(grandParent);
      }
   }

   /// <summary>
   /// Adds a new value with its corresponding bounding box to the Bvh2D tree, or updates the existing
   /// bounding box.
   /// </summary>
   /// <param name="value">The value to add or update.</param>
   /// <param name="boundingBox">
   /// The bounding box of the value, encapsulating the value in 2D space. Must not be
   /// <see cref="BoundingBox2D.None"/>.
   /// </param>
   /// <exception cref="ArgumentNullException">Thrown when <paramref name="value"/> is <see langword="null"/>.</exception>
   public void AddOrUpdate(T value, in BoundingBox2D boundingBox)
   {
      Guard.ThrowIf.Argument.IsNull(value);
      Guard.ThrowIf.Argument.IsStructNotInitialized(!boundingBox.IsNone());
      
      if (!_valuesToNodes.TryGetValue(value, out var node))
      {
         Add(value, boundingBox);
      }
      else
      {
         UpdateNode(node, boundingBox);
      }
   }

   /// <summary>
   /// Updates the bounding box of a node in a Bvh2D spatial tree.
   /// </summary>
   /// <param name="node">The node to update.</param>
   /// <param name="boundingBox">The new bounding box for the node.</param>
   /// <remarks>
   /// If the new bounding box is the same as the current bounding box, no update is performed.
   /// If the node has no parent, no further update is performed.
   /// Otherwise, the method finds the first parent node that includes the new bounding box,
   /// and removes the node from its current parent and inserts it to the found parent node.
   /// If no parent node includes the new bounding box, the root node is used as the default parent.
   /// If the found parent node is the same as the original parent node, the method invalidates the bounding boxes
   /// from the parent node to the root.
   /// </remarks>
   private void UpdateNode(BvhNode2D<T> node, in BoundingBox2D boundingBox)
   {
      var newBoundingBox = ToUntypedBoundingBoxWithTolerance(in boundingBox);
      // Returns false when the grown box is unchanged, so an update to the same extent costs no
      // tree work.
      if (!node.InvalidateBoundingBox(newBoundingBox))
      {
         return;
      }
      var originalParent = node.Parent;
      if (originalParent is null)
      {
         return;
      }

      // Reinsertion is searched only beneath the nearest ancestor that already encloses the new
      // box, which keeps the move local. With no such ancestor the whole tree is searched.
      var suitableParentNode = FindFirstParentIncludingBoundingBox(node, newBoundingBox) ?? Root!;
      if (ReferenceEquals(suitableParentNode, originalParent))
      {
         // The enclosing ancestor is the current parent, so the leaf stays where it is and only
         // the boxes along the path are refitted.
         InvalidateBoundingBoxesToRoot(originalParent);
      }
      else
      {
         RemoveNode(node);
         InsertNode(suitableParentNode, node);
      }
   }

   /// <summary>
   /// Traverses the 2D BVH tree and invokes the specified <paramref name="handler"/> for each value that contains the specified <paramref name="position"/>.
   /// </summary>
   /// <param name="position">The 2D position to check for containment in the bounding box of the BVH tree nodes.</param>
   /// <param name="handler">The <see cref="Action{T}"/> to be invoked for each value that contains the specified point.</param>
   /// <exception cref="ArgumentNullException">Thrown when the <paramref name="handler"/> is null.</exception>
   /// <exception cref="ArgumentException">Thrown when the <paramref name="handler"/> parameter is uninitialized.</exception>
   public void Traverse(in Position2D position, Action<T> handler)
   {
      Guard.ThrowIf.Argument.IsNull(handler);
      Traverse(in position, static (value, handler) => handler(value), handler);
   }
   
   /// <summary>
   /// Traverses the 2D BVH tree and invokes the specified <paramref name="handler"/> for each value that contains the specified <paramref name="position"/>.
   /// </summary>
   /// <typeparam name="TContext">The type of the context parameter passed to the handler.</typeparam>
   /// <param name="position">The 2D position to check for containment in the bounding box of the BVH tree nodes.</param>
   /// <param name="handler">The <see cref="Action{T}"/> to be invoked for each value that contains the specified point.</param>
   /// <param name="context">The context parameter to be passed to the handler.</param>
   /// <exception cref="ArgumentNullException">Thrown when the <paramref name="handler"/> or <paramref name="context"/> is null.</exception>
   /// <exception cref="ArgumentException">Thrown when the <paramref name="handler"/> parameter is uninitialized.</exception>
   public void Traverse<TContext>(in Position2D position, Action<T, TContext> handler, TContext context)
   {
      Guard.ThrowIf.Argument.IsNull(context);
      Guard.ThrowIf.Argument.IsNull(handler);
      // A point is queried as a zero-size box. Boundary contact counts as a hit if Intersects
      // includes edges.
      var boundingBox = new BoundingBox2D(in position, in position);
      Traverse(boundingBox, handler, context);
   }
   
   /// <summary>
   /// Traverses the 2D BVH tree and invokes the specified <paramref name="handler"/> for each value that intersects with the specified <paramref name="boundingBox"/>.
   /// </summary>
   /// <param name="boundingBox">The 2D bounding box to check for containment in the bounding box of the BVH tree nodes.</param>
   /// <param name="handler">The <see cref="Action{T}"/> to be invoked for each value that contains the specified <paramref name="boundingBox"/>.</param>
   /// <exception cref="ArgumentNullException">Thrown when the <paramref name="handler"/> is null.</exception>
   /// <exception cref="ArgumentException">Thrown when the <paramref name="handler"/> parameter is uninitialized.</exception>
   public void Traverse(in BoundingBox2D boundingBox, Action<T> handler)
   {
      Guard.ThrowIf.Argument.IsNull(handler);
      Traverse(boundingBox, static (value, handler) => handler(value), handler);
   }

   /// <summary>
   /// Traverses the 2D BVH tree and invokes the specified <paramref name="handler"/> for each value that intersects with the specified <paramref name="boundingBox"/>.
   /// </summary>
   /// <typeparam name="TContext">The type of the context parameter passed to the handler.</typeparam>
   /// <param name="boundingBox">The 2D bounding box to check for containment in the bounding box of the BVH tree nodes.</param>
   /// <param name="handler">The <see cref="Action{T}"/> to be invoked for each value that contains the specified <paramref name="boundingBox"/>.</param>
   /// <param name="context">The context parameter to be passed to the handler.</param>
   /// <exception cref="ArgumentNullException">Thrown when the <paramref name="handler"/> is null.</exception>
   /// <exception cref="ArgumentException">
   /// Thrown when the <paramref name="boundingBox"/> parameter is uninitialized.
   /// Has to be not <see cref="BoundingBox2D.None"/> or thrown when the <paramref name="handler"/> parameter is uninitialized.
   /// </exception>
   public void Traverse<TContext>(in BoundingBox2D boundingBox, Action<T, TContext> handler, TContext context)
   {
      if (Root is null)
      {
         return;
      }

      // The query box is not grown; tolerance is applied only on the stored side.
      var untypedBoundingBox = new UntypedBoundingBox2D(in boundingBox);

      using var handle = StackPool<BvhNode2D<T>>.Instance.GetHandler(out var processingStack);
      processingStack.Push(Root);

      while (processingStack.TryPop(out var node))
      {
         // A subtree is skipped whole when its box misses the query, because every box below it
         // lies inside its box.
         if (node.BoundingBox.Intersects(in untypedBoundingBox))
         {
            if (node.IsLeaf)
            {
               handler(node.Value, context);
            }
            else
            {
               processingStack.Push(node.FirstChild);
               processingStack.Push(node.SecondChild);
            }
         }
      }
   }
   
   private UntypedBoundingBox2D ToUntypedBoundingBoxWithTolerance(in BoundingBox2D boundingBox)
   {
      var untypedBoundingBox = new UntypedBoundingBox2D(in boundingBox);
      // Example: with tolerance 0.01 m, a box from (0,0) to (1,2) is stored as (-0.01,-0.01) to
      // (1.01,2.01).
      var min = new UntypedPosition2D(untypedBoundingBox.Min.X - _intersectionTolerance, untypedBoundingBox.Min.Y - _intersectionTolerance);
      var max = new UntypedPosition2D(untypedBoundingBox.Max.X + _intersectionTolerance, untypedBoundingBox.Max.Y + _intersectionTolerance);
      return new UntypedBoundingBox2D(in min, in max);
   }
   
   private void SetupAndRememberLeafNode(BvhNode2D<T> node, in BvhUntypedValue2D<T> value)
   {
      node.Value = value.Value;
      node.BoundingBox = value.BoundingBox;
      // Dictionary.Add throws on a duplicate value, so construction rejects repeated values.
      _valuesToNodes.Add(value.Value, node);
   }
   
   private BvhNode2D<T> CreateAndRememberLeafNode(T value, in UntypedBoundingBox2D boundingBox)
   {
      var node = new BvhNode2D<T>(value, in boundingBox);
      // A value already present makes this throw before the tree is touched.
      _valuesToNodes.Add(value, node);
      return node;
   }

   private static int GetDivisionAxis(in NonEmptyBvhValuesListSegment2D<T> values)
   {
      var minPosition = UntypedPosition2D.MaxPosition;
      var maxPosition = UntypedPosition2D.MinPosition;
      for (var i = 0; i < values.Count; i++)
      {
         var position = values[i].Center;
         minPosition = UntypedPosition2D.MinByAll(in minPosition, in position);
         maxPosition = UntypedPosition2D.MaxByAll(in maxPosition, in position);
      }

      var d0 = maxPosition.X - minPosition.X;
      var d1 = maxPosition.Y - minPosition.Y;
      // Ties go to Y (axis 1).
      return d0 > d1 ? 0 : 1;
   }

   /// <summary>
   /// Splits the given BVH values into two groups based on their centers along the greatest bounding box axis.
   /// </summary>
   /// <param name="values">The segment of BVH values to be split.</param>
   /// <returns>The index of the first group of BVH values after the split.</returns>
   private static int SplitCentersAlongGreatestAxis(in NonEmptyBvhValuesListSegment2D<T> values) => 
      BvhSplitAlgorithms<NonEmptyBvhValuesListSegment2D<T>, BvhUntypedValue2D<T>>.SplitCentersAlongGreatestAxis(in values, 
                                                                          static (in NonEmptyBvhValuesListSegment2D<T> values) => GetDivisionAxis(values), 
                                                                          static (in BvhUntypedValue2D<T> value, int axis) => value.CenterAt(axis));
   
   private static BvhNode2D<T>? FindFirstParentIncludingBoundingBox(BvhNode2D<T> node, in UntypedBoundingBox2D newBoundingBox)
   {
      var parent = node.Parent;
      while (parent is not null && 
             !parent.BoundingBox.IsInside(in newBoundingBox))
      {
         parent = parent.Parent;
      }
      return parent;
   }
   
   private static void InvalidateBoundingBoxesToRoot(BvhNode2D<T>? changedNode)
   {
      // The walk stops at the first ancestor whose box did not change. Boxes above it cannot
      // change either.
      while (changedNode is not null && changedNode.InvalidateBoundingBox())
      {
         changedNode = changedNode.Parent;
      }
   }
   
   /// <summary>
   /// Finds the node in the tree that should be merged with the given bounding box.
   /// </summary>
   /// <param name="root">The root node of the tree.</param>
   /// <param name="boundingBox">The bounding box to merge with.</param>
   /// <returns>The node in the tree that should be merged with the given bounding box.</returns>
   private static BvhNode2D<T> FindNodeToMergeWith(BvhNode2D<T> root, in UntypedBoundingBox2D boundingBox)
   {
      if (root.IsLeaf)
      {
         return root;
      }

      var bestNode = root;
      var bestCost = double.MaxValue;
      // The new box's own area is the least cost any placement can add. It serves as the lower
      // bound for pruning.
      var newPriority = boundingBox.Area();
      using var handler = PriorityQueuePool<(BvhNode2D<T> Node, double Area)>.Instance.GetHandler(out var queue);
      // ReSharper disable once UselessBinaryOperation
      queue.Enqueue((root, 0), ToPriority(0));
      while (queue.Count > 0)
      {
         var (node, inheritedCost) = queue.Dequeue();
         // The queue favours low inherited cost, so once this bound passes the best cost no later
         // entry can beat it.
         if (inheritedCost + newPriority > bestCost)
         {
            break;
         }

         // Cost = area of the merged box plus the growth already forced on the ancestors above
         // this node.
         var totalCost = node.BoundingBox.Add(in boundingBox).Area() + inheritedCost;
         if (totalCost < bestCost)
         {
            bestNode = node;
            bestCost = totalCost;
         }
         
         // Descending further still forces this node's box to grow by this much, so the amount
         // passes to the children.
         var inheritedCostForChildren = totalCost - node.BoundingBox.Area();
         if (!node.IsLeaf && inheritedCostForChildren + newPriority < bestCost)
         {
            queue.Enqueue((node.FirstChild, inheritedCostForChildren), ToPriority(inheritedCostForChildren));
            queue.Enqueue((node.SecondChild, inheritedCostForChildren), ToPriority(inheritedCostForChildren));
         }
      }
      return bestNode;

      // Inverts the cost, because the pooled queue is expected to dequeue the highest priority
      // first. The small constant keeps a zero cost from dividing by zero.
      static double ToPriority(double area) => 1 / (area + 0.00001); // Ensure positivity
   }
}
