#nullable enable
using System;
using System.Collections.Generic;
namespace Prisarix.Common.ValueObjects.Geometry.BVH;

/// <summary>
/// Lists lent out for the length of a using block and then kept for the next user, so building
/// trees again and again does not allocate new lists.
/// </summary>
internal sealed class ListPool<T>
{
   private readonly Stack<List<T>> _free = new();

   public static ListPool<T> Instance { get; } = new();

   /// <summary>
   /// Lends an empty list; disposing the handler clears it and takes it back.
   /// </summary>
   public Handler GetHandler(out List<T> list)
   {
      lock (_free)
      {
         list = _free.Count > 0 ? _free.Pop() : new List<T>();
      }

      return new Handler(this, list);
   }

   private void Return(List<T> list)
   {
      list.Clear();
      lock (_free)
      {
         _free.Push(list);
      }
   }

   public readonly struct Handler : IDisposable
   {
      private readonly ListPool<T> _pool;
      private readonly List<T> _list;

      internal Handler(ListPool<T> pool, List<T> list)
      {
         _pool = pool;
         _list = list;
      }

      public void Dispose() => _pool?.Return(_list);
   }
}

/// <summary>
/// Stacks lent out for the length of a using block and then kept for the next user.
/// </summary>
internal sealed class StackPool<T>
{
   private readonly Stack<Stack<T>> _free = new();

   public static StackPool<T> Instance { get; } = new();

   /// <summary>
   /// Lends an empty stack; disposing the handler clears it and takes it back.
   /// </summary>
   public Handler GetHandler(out Stack<T> stack)
   {
      lock (_free)
      {
         stack = _free.Count > 0 ? _free.Pop() : new Stack<T>();
      }

      return new Handler(this, stack);
   }

   private void Return(Stack<T> stack)
   {
      stack.Clear();
      lock (_free)
      {
         _free.Push(stack);
      }
   }

   public readonly struct Handler : IDisposable
   {
      private readonly StackPool<T> _pool;
      private readonly Stack<T> _stack;

      internal Handler(StackPool<T> pool, Stack<T> stack)
      {
         _pool = pool;
         _stack = stack;
      }

      public void Dispose() => _pool?.Return(_stack);
   }
}
