/*
 * Keeps a suspension counter per thread. Suspend increments it and returns a Resumer, which
 * decrements it when its managed resources are freed. Nested Suspend calls therefore keep
 * IsSuspended true until every Resumer has been released on that thread.
 */
using System;
using Prisarix.Scaffolding;

namespace Prisarix.Platform.FormExtension
{
    public static class DialogStackTracking
    {
        [ThreadStatic]
        private static int _suspendCount;

        public static bool IsSuspended => _suspendCount > 0;

        public static IDisposable Suspend()
        {
            _suspendCount++;
            return new Resumer();
        }

        private sealed class Resumer : Disposable
        {
            protected override void FreeManagedResources() => _suspendCount--;
        }
    }
}
