/*
 * Node of a bounding volume hierarchy that acts either as a leaf, holding one value and its box,
 * or as an inner node whose box is the union of its two children's boxes. Only the presence of a
 * stored value marks a leaf; missing children do not. The child setters point each new child's
 * Parent back at this node, and both InvalidateBoundingBox overloads report whether the box
 * changed, so a caller can stop walking up the tree once nothing changes.
 */
#nullable enable
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
namespace Prisarix.Common.ValueObjects.Geometry.BVH;

internal sealed class BvhNode<T>
{
   /// <summary>
   /// Empty by default, so a node made by the parameterless or merging constructor stays an inner
   /// node until Value is assigned.
   /// </summary>
   private Optional _value;
   private BvhNode<T>? _firstChild;
   private BvhNode<T>? _secondChild;
   
   /// <summary>
   /// A field rather than a property, so it can be passed by in reference to Add and Equals.
   /// </summary>
   internal UntypedBoundingBox BoundingBox;

   internal BvhNode(BvhNode<T> firstChild, BvhNode<T> secondChild)
   {
      Guard.ThrowIf.Argument.IsNull(secondChild);
      Guard.ThrowIf.Argument.IsNull(firstChild);

      FirstChild = firstChild;
      SecondChild = secondChild;
      BoundingBox = firstChild.BoundingBox.Add(in secondChild.BoundingBox);
   }
   
   internal BvhNode(T value, in UntypedBoundingBox boundingBox)
   {
      Guard.ThrowIf.Argument.IsNull(value);
      
      _value = value;
      BoundingBox = boundingBox;
   }
   
   /// <summary>
   /// A node from this constructor is neither a usable leaf nor a complete inner node until its
   /// children or Value are set.
   /// </summary>
   internal BvhNode()
   {
   }
   
   /// <summary>
   /// These attributes only guide nullable analysis and are not checked at run time, so an inner
   /// node from the parameterless constructor still has null children.
   /// </summary>
   [MemberNotNullWhen(false, nameof(FirstChild))]
   [MemberNotNullWhen(false, nameof(SecondChild))]
   internal bool IsLeaf => _value.HasValue;

   internal T Value
   { 
      // On an inner node this returns default of T rather than throwing.
      get => _value.Value;
      set => _value = value;
   }

   internal BvhNode<T>? Parent { get; private set; }

   internal BvhNode<T>? FirstChild
   {
      get => _firstChild;
      set
      {
         _firstChild = value;
         if (_firstChild is not null)
         {
            // The displaced child, if any, keeps its old Parent reference; only ResetParent clears
            // one.
            _firstChild.Parent = this;
         }
      }
   }
   
   internal BvhNode<T>? SecondChild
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

   internal void ResetParent() => Parent = null;

   internal BvhNode<T> GetAnotherChild(BvhNode<T> child)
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
      // Children are matched by reference, so a node that is merely equal to a child is rejected.
      throw new InvalidOperationException("Unknown child");
   }

   internal void ReplaceChild(BvhNode<T> oldChild, BvhNode<T> newChild)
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
      // For children [0,1]x[0,1] and [2,3]x[0,1] the box becomes [0,3]x[0,1].
      BoundingBox = FirstChild!.BoundingBox.Add(in SecondChild!.BoundingBox);
      return !oldBoundingBox.Equals(BoundingBox);
   }

   internal bool InvalidateBoundingBox(in UntypedBoundingBox newBoundingBox)
   {
      // Returning false when the box is unchanged tells the caller there is nothing to propagate.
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
