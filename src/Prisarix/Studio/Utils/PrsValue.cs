/*
 * Base for a named value that subclasses fill from text in SetValue.
 */
namespace Prisarix.Studio.Utils
{
    public abstract class PrsValue
    {
        protected PrsValue(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public abstract void SetValue(string valueStr);
    }
}
