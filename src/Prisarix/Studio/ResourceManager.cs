/*
 * Loads images from compiled resource files, caching one System.Resources.ResourceManager per base
 * name and assembly in a static two-level dictionary. Each overload ends in the three-argument
 * GetImage, which builds the base name from the type's namespace, gets the cached manager and
 * returns the named resource cast to Image. The object overloads take the object's type and use
 * its ToString result as the image name. Null or empty inputs, non-image resources and failed
 * lookups all yield null, and lookup exceptions are logged instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Resources;
using Prisarix.Studio.Properties;
using Prisarix.Studio.Utils;

namespace Prisarix.Studio
{
    public class ResourceManager
    {
        /// <summary>
        /// Keyed first by resource base name, then by assembly, so the same base name in two
        /// assemblies gets two separate managers.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<Assembly, System.Resources.ResourceManager>> ResManagers = new Dictionary<string, Dictionary<Assembly, System.Resources.ResourceManager>>();
        
        /// <summary>
        /// Creates and stores missing entries on first request, so later calls with the same pair
        /// reuse that manager.
        /// </summary>
        private static System.Resources.ResourceManager GetResMgr(String typeName, Assembly assembly)
        {
            Dictionary<Assembly, System.Resources.ResourceManager> resMgrInternal;
            if (!ResManagers.TryGetValue(typeName, out resMgrInternal))
            {
                resMgrInternal = new Dictionary<Assembly, System.Resources.ResourceManager>();
                ResManagers.Add(typeName, resMgrInternal);
            }
            System.Resources.ResourceManager resMgr;
            if (!resMgrInternal.TryGetValue(assembly, out resMgr))
            {
                resMgr = new System.Resources.ResourceManager(typeName, assembly);
                resMgrInternal.Add(assembly, resMgr);
            }
            return resMgr;
        }

        public static Image GetImage(Type type, String imageName, String resourceName)
        {
            if (type == null || String.IsNullOrEmpty(imageName))
            {
                return null;
            }
            
            // Base name is the type's namespace plus ".Properties." plus resourceName. For
            // example, Prisarix.Studio with "Resources" gives
            // "Prisarix.Studio.Properties.Resources".
            String resName = type.Namespace+ ".Properties." + resourceName;
            System.Resources.ResourceManager resMgr = GetResMgr(resName, type.Assembly);
            Image img = null;
            
            try
            {
                // A resource that exists but is not an Image gives null through the as cast,
                // without logging.
                img = resMgr.GetObject(imageName) as Image;
            }
            catch (Exception e)
            {
                String msg = "Cant load image.\nPath="+imageName+"\nType="+type.FullName;
                ExceptionLogger.Log(e, msg);
            }
            return img;
        }
        
        public static Image GetImage(Type type, String imageName)
        {
            return GetImage(type, imageName, "Resources");
        }
        
        /// <summary>
        /// The object's ToString text names the image, so an enum value, for example, selects the
        /// image named after its member.
        /// </summary>
        public static Image GetImage(Object obj, String resourceName)
        {
            if (obj == null || String.IsNullOrEmpty(resourceName))
            {
                return null;
            }
            
            return GetImage(obj.GetType(), obj.ToString(), resourceName);
        }
        
        /// <summary>
        /// Uses the default "Resources" base name through the two-argument overload.
        /// </summary>
        public static Image GetImage(Object obj)
        {
            if (obj == null)
            {
                return null;
            }
            
            return GetImage(obj.GetType(), obj.ToString());
        }
    }
}
