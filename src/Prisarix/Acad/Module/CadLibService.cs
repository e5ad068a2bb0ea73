/*
 * Locates the platform-specific CadLib assembly by reflection. It returns the service object
 * produced by that assembly's static GetInstance method, passing the Mod folder under the install
 * path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Platform;
using Prisarix.Utils;

namespace Prisarix.Acad.Module
{
    [Component]
    public sealed class CadLibService : ICadLibService
    {
        public CadLibService(IGlobVarsService globVarsService)
        {
            Guard.ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));
            
            _globVarsService = globVarsService;
        }
        
        /// <summary>
        /// Each read repeats the assembly lookup and the invocation; no instance is kept.
        /// </summary>
        public ICwCadLibService CadLib
        {
            get
            {
                IEnumerable<Assembly> loadedAssemblies = PrisarixTypesProvider.GetAssemblies();
                
                // A loaded assembly whose full name begins with Prisarix.CadLib.x is reused.
                // Otherwise the build matching process bitness is loaded, e.g. Prisarix.CadLib.x64
                // in a 64-bit process.
                Assembly? assembly = loadedAssemblies.FirstOrDefault(x => x.FullName!.StartsWith("Prisarix.CadLib.x"));
                if (assembly == null)
                    assembly = Assembly.Load("Prisarix.CadLib" + (Environment.Is64BitProcess ? ".x64" : ".x86"));
                
                Type?   type       = assembly.GetType("CadLib.CwCadLibService");
                MethodInfo? methodInfo = type?.GetMethod("GetInstance");
                // Throws if the type or its GetInstance method is missing. A result that is not an
                // ICwCadLibService throws NullReferenceException.
                Guard.ThrowIf.Variable.IsNull(methodInfo, nameof(methodInfo));
                
                return methodInfo.Invoke(null, new object[] { CadLibPath }) as ICwCadLibService 
                       ?? throw new NullReferenceException();
            }
        }

        private string CadLibPath
        {
            get
            {
              const string modsPath = "Mod\\";
              return OS.PathCombiner.Combine(_globVarsService.InstallPath, modsPath);
            }
        }
        
        private readonly IGlobVarsService _globVarsService;
    }
}
