/*
 * Base for settings that save themselves to, and load themselves from, a caller-given path.
 */
using Prisarix.Utils;

namespace Prisarix.Settings
{
    public abstract class Settings
    {
        public abstract void Save(string path);
        public abstract void Load(string path);
    }
}
