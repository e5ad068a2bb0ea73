/*
 * Holds one LastUsedOptions per key type for the whole process, each created on its first request.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.Acad.FloatingPropertyPage
{
    public class LastUsedOptionsService
    {
        private static readonly Dictionary<Type, object> Dic = new Dictionary<Type, object>();

        public static LastUsedOptions<T> GetInstanceByType<T>(Type type) where T : LastSelectedMenuItem, new()
        {
            if (!Dic.ContainsKey(type))
                Dic.Add(type, new LastUsedOptions<T>());

            // The first T used for a key fixes the stored instance, and a later request with
            // another T gets null.
            return Dic[type] as LastUsedOptions<T>;
        }

    }
}
