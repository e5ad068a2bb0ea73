/*
 * Base button handler: OnClick ignores its arguments and calls the overridable Do, which is empty
 * here; PropDesc and ObjDesc are left for subclasses to read.
 */
using System.ComponentModel;
using Prisarix.Studio.Forms;

// ReSharper disable once CheckNamespace
namespace Prisarix.Reflection
{
    public class PropPageButtonHandler
    {
        public virtual void Do()
        {

        }

		public void OnClick(PropertyGridButtonEventArg eventArgs)
		{
			Do();
		}

        public PropertyDescriptor PropDesc { get; set; }

        public ICustomTypeDescriptor ObjDesc { get; set; }
    }
}
