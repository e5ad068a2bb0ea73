/*
 * Represents one loaded plug-in as a tree item and drives the connection of its extensions.
 * InitializeExtensions maps each requested type to an instance from the injected extension list.
 * Connect then calls OnConnect on those instances. Afterwards it tells the extensions of every
 * plug-in listed before this one that this plug-in has arrived.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.Studio.Core
{
    [Component(Singletone = false)]
    public sealed class PlugIn : Item, IPlugIn
    {
        public PlugIn(IReadOnlyList<IExtension> extensions)
        {
            _extensions = extensions;
        }

        private readonly IReadOnlyList<IExtension> _extensions;

        public IExtension[] Extensions { get; private set; } = {};

        public Assembly Assembly { get; set; }

        /// <summary>
        /// Extensions keeps the order of types. Each slot takes the first injected instance whose
        /// runtime type equals the type exactly, so subtypes do not match. A type with no match
        /// throws and leaves the array only partly filled.
        /// </summary>
        public void InitializeExtensions(Type[] types)
        {
            Extensions = new IExtension[types.Length];
            int index = 0;
            foreach (Type type in types)
            {
                IExtension extension =
                    _extensions.FirstOrDefault(x => (x.GetType() == type));

                if (extension != null)
                {
                    Extensions[index] = extension;
                }
                else
                {
                    throw new Exception("Not found extension for " + type.FullName);
                }
                index++;
            }
        }

        private IPlugInSystem PlugInSystem => Parent as IPlugInSystem;

        public void Connect()
        {
            Trace.WriteLine("Plug-In " + Name + " Start OnConnect");
            // One try wraps the whole loop, so an OnConnect that throws stops the later extensions
            // of this plug-in from connecting. The error is logged and the sibling notification
            // still runs.
            try
            {
                foreach (IExtension extension in Extensions)
                {
                    extension.OnConnect(Studio.Instance);
                }
            }
            catch (Exception exc)
            {
                ExceptionLogger.Log(exc);
            }

            // Only plug-ins listed before this one in the parent's PlugIns are notified, because
            // the loop stops on reaching this instance. Each OnAddInsUpdate has its own try, so
            // one failure does not stop the rest.
            foreach (IPlugIn plugIn in PlugInSystem.PlugIns)
            {
                if (plugIn == this)
                {
                    break;
                }
                Trace.WriteLine("\tPlug-In " + plugIn.Name + " Start OnAddInsUpdate");
                foreach (IExtension extension in plugIn.Extensions)
                {
                    try
                    {
                        extension.OnAddInsUpdate(Studio.Instance, this);
                    }
                    catch (Exception exc)
                    {
                        ExceptionLogger.Log(exc);
                    }
                }
                Trace.WriteLine("\tPlug-In " + plugIn.Name + " End OnAddInsUpdate");
            }

            Trace.WriteLine("Plug-In " + Name + " End OnConnect");
        }
    }
}
