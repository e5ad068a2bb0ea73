/*
 * Node of the 2D hierarchy built and edited by Bvh2D: a leaf holds one value with its
 * tolerance-expanded box, and an inner node holds two children whose box is the union of theirs.
 * Whether a node is a leaf depends only on whether a value is stored. The child setters keep
 * Parent links, which Bvh2D follows upward in RemoveNode, UpdateNode and
 * InvalidateBoundingBoxesToRoot. Both InvalidateBoundingBox overloads report whether the box
 * changed, and that result decides when those walks stop.
 */
#nullable enable
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
namespace Prisarix.Common.ValueObjects.Geometry.BVH;

internal sealed class BvhNode2D<T>
{
   private Optional _value;
   private BvhNode2D<T>? _firstChild;
   private BvhNode2D<T>? _secondChild;
   
   /// <summary>
   /// A field so Bvh2D and the union code can pass it by in reference and assign it directly.
   /// </summary>
   internal UntypedBoundingBox2D BoundingBox;

   internal BvhNode2D(BvhNode2D<T> firstChild, BvhNode2D<T> secondChild)
   {
      Guard.ThrowIf.Argument.IsNull(secondChild);
      Guard.ThrowIf.Argument.IsNull(firstChild);

      FirstChild = firstChild;
      SecondChild = secondChild;
      BoundingBox = firstChild.BoundingBox.Add(in secondChild.BoundingBox);
   }
   
   internal BvhNode2D(T value, in UntypedBoundingBox2D boundingBox)
   {
      Guard.ThrowIf.Argument.IsNull(value);
      
      _value = value;
      BoundingBox = boundingBox;
   }
   
   /// <summary>
   /// The bulk-building constructor of Bvh2D creates nodes this way, then either sets both children
   /// or assigns Value to turn the node into a leaf.
   /// </summary>
   internal BvhNode2D()
   {
   }
   
   /// <summary>
   /// Only guides nullable analysis and is not enforced, so a node made by the parameterless
   /// constructor has null children.
   /// </summary>
   [MemberNotNullWhen(false, nameof(FirstChild))]
   [MemberNotNullWhen(false, nameof(SecondChild))]
   internal bool IsLeaf => _value.HasValue;

   internal T Value
   { 
      // On an inner node this yields default of T.
      get => _value.Value;
      set => _value = value;
   }

   internal BvhNode2D<T>? Parent { get; private set; }

   internal BvhNode2D<T>? FirstChild
   {
      get => _firstChild;
      set
      {
         _firstChild = value;
         if (_firstChild is not null)
         {
            // The replaced child keeps its Parent; Bvh2D clears a Parent only through ResetParent
            // when a node becomes Root.
            _firstChild.Parent = this;
         }
      }
   }
   
   internal BvhNode2D<T>? SecondChild
   {
      get => _secondChild;
      set
      {
         _secondChild = value;
         if (_secondChild is not null)
         {
            _secondChild.Parent = this;
         }
      }
   }

   /// <summary>
   /// Called by the Root setter of Bvh2D, because RemoveNode and UpdateNode treat a null Parent as
   /// meaning the node is the root.
   /// </summary>
   internal void ResetParent() => Parent = null;

   /// <summary>
   /// RemoveNode uses this to find the sibling that takes the removed pair's place in the
   /// grandparent.
   /// </summary>
   internal BvhNode2D<T> GetAnotherChild(BvhNode2D<T> child)
   {
      Guard.ThrowIf.Argument.IsNull(child);
      Guard.ThrowIf.Precondition.Failed(!IsLeaf, "Leaf node does not have children");
      if (ReferenceEquals(child, FirstChild))
      {
         return SecondChild!;
      }
      if (ReferenceEquals(child, SecondChild))
      {
         return FirstChild!;
      }
      throw new InvalidOperationException("Unknown child");
   }

   internal void ReplaceChild(BvhNode2D<T> oldChild, BvhNode2D<T> newChild)
   {
      Guard.ThrowIf.Argument.IsNull(newChild);
      Guard.ThrowIf.Argument.IsNull(oldChild);
      Guard.ThrowIf.Precondition.Failed(!IsLeaf, "Leaf node does not have children");
      if (ReferenceEquals(oldChild, FirstChild))
      {
         FirstChild = newChild;
      }
      else if (ReferenceEquals(oldChild, SecondChild))
      {
         SecondChild = newChild;
      }
      else
      {
         throw new InvalidOperationException("Unknown child");
      }
   }
   
   internal bool InvalidateBoundingBox()
   {
      if (IsLeaf)
      {
         return false;
      }
      
      var oldBoundingBox = BoundingBox;
      // For children [0,1]x[0,1] and [2,3]x[0,1] the box becomes [0,3]x[0,1]; a false result stops
      // InvalidateBoundingBoxesToRoot.
      BoundingBox = FirstChild!.BoundingBox.Add(in SecondChild!.BoundingBox);
      return !oldBoundingBox.Equals(BoundingBox);
   }

   internal bool InvalidateBoundingBox(in UntypedBoundingBox2D newBoundingBox)
   {
      // UpdateNode returns early when this reports no change.
      if (BoundingBox.Equals(newBoundingBox))
      {
         return false;
      }
      BoundingBox = newBoundingBox;
      return true;
   }
   
   private readonly struct Optional
   {
      public readonly T Value;
      
      public readonly bool HasValue;

      private Optional(T value)
      {
         Value = value;
         HasValue = true;
      }
      
      public static implicit operator Optional(T value) => new(value);
   }
}
