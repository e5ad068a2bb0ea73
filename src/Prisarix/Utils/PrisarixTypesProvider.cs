/*
 * Finds the application's own loaded assemblies and their types by filtering assembly names in
 * AppDomain.CurrentDomain. Only assemblies already loaded at call time are seen, and the filtering
 * runs lazily when the caller enumerates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prisarix.Utils
{
    public static class PrisarixTypesProvider
    {
        public const string ChatAssemblyPrefix = "Prisarix.AgentChat.";
        private static readonly string[] ExceptAssemblies = new[] { "Microsoft.", "System.", "MapiBaseTypes" };
        public static IEnumerable<Type> GetTypes()
        {
            // Any exception from Assembly.GetTypes is thrown again and stops the enumeration at
            // that assembly.
            return GetPrisarixAssemblies().SelectMany(a =>
            {
                try
                {
                    return a.GetTypes();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            });
        }

        public static IEnumerable<Assembly> GetPrisarixAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies().Where(
                    a =>
                    {
                        var name = a?.GetName().Name;
                        // The name must be exactly Prisarix or start with "Prisarix."; the ordinal
                        // prefix check keeps out names that merely begin with the same letters,
                        // and the Xceed and chat prefixes are excluded.
                        return name != null &&
                                (name == "Prisarix" || name.StartsWith("Prisarix.", StringComparison.Ordinal)) &&
                                !name.StartsWith("Prisarix.Xceed", StringComparison.Ordinal) &&
                                !name.StartsWith(ChatAssemblyPrefix, StringComparison.Ordinal);
                    });
        }

        public static IEnumerable<Assembly> GetAssemblies()
        {
            // Unlike GetPrisarixAssemblies, this keeps third-party assemblies too, dropping only
            // those whose full name contains ".resources" or starts with an ExceptAssemblies
            // prefix.
            return AppDomain.CurrentDomain.GetAssemblies().Where(assembly => assembly != null
                    && !assembly.FullName.Contains(".resources")
                    && !ExceptAssemblies.Any(ea => assembly.FullName.StartsWith(ea, StringComparison.Ordinal)));
        }
    }
}
