/*
 * Holds the process-wide registry of weak event manager singletons, keyed by concrete manager
 * type.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Prisarix.Platform.WeakEventManager
{
  public class CwWeakEventManagerBase
  {
    [PublicAPI] protected static readonly Dictionary<Type, object> Managers = new Dictionary<Type, object>();
  }
}
