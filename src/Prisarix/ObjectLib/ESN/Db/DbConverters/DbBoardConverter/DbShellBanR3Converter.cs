/*
 * Declares a static dictionary keyed by Type that holds int-to-int maps; it starts empty and is
 * shared process-wide.
 */
using System;
using System.Collections.Generic;

using Prisarix.Data;
using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.DbImpl;

namespace Prisarix.ObjectLib.ESN.Db.DbConverters.DbBoardConverter
{
    public static class DbShellBanR3Converter
    {
        public static readonly Dictionary<Type, Dictionary<int, int>> OldBoardIdCashe = new Dictionary<Type, Dictionary<int, int>>();
    }
}
