/*
 * Gives out a shared empty List per element type. When a caller has added items to the shared
 * list, the next read replaces it with a new empty list, so Instance is empty at the moment it is
 * read.
 */
using System.Collections.Generic;

namespace Prisarix.Platform.EmptyCollections
{
    public class EmptyList<T>
    {
        private static List<T> _instance;

        public static List<T> Instance 
        {
            get
            {
                if (_instance == null || _instance.Count > 0)
                {
                    _instance = new List<T>(0);
                }

                return _instance;
            }
        }
    }
}
