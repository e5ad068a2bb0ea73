using System;

namespace Prisarix.CAE.Module
{
    /// <summary>
    /// Атрибут для помечения обработчиков для кэша имен пропусков.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TraceBreaksNamesCacheAttribute : ValueCacheTypeAttributeBase
    {
    }
}
