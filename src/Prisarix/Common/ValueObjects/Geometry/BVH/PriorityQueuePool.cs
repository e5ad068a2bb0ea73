#nullable enable
using System;
using System.Collections.Generic;
namespace Prisarix.Common.ValueObjects.Geometry.BVH;

/// <summary>
/// Priority queues lent out for the length of a using block and then kept for the next user, so
/// searching the trees again and again does not allocate new queues.
/// </summary>
internal sealed class PriorityQueuePool<T>
{
   private readonly Stack<PriorityQueue<T>> _free = new();

   public static PriorityQueuePool<T> Instance { get; } = new();

   /// <summary>
   /// Lends an empty queue; disposing the handler clears it and takes it back.
   /// </summary>
   public Handler GetHandler(out PriorityQueue<T> queue)
   {
      lock (_free)
      {
         queue = _free.Count > 0 ? _free.Pop() : new PriorityQueue<T>();
      }

      return new Handler(this, queue);
   }

   private void Return(PriorityQueue<T> queue)
   {
      queue.Clear();
      lock (_free)
      {
         _free.Push(queue);
      }
   }

   public readonly struct Handler : IDisposable
   {
      private readonly PriorityQueuePool<T> _pool;
      private readonly PriorityQueue<T> _queue;

      internal Handler(PriorityQueuePool<T> pool, PriorityQueue<T> queue)
      {
         _pool = pool;
         _queue = queue;
      }

      public void Dispose() => _pool?.Return(_queue);
   }
}
