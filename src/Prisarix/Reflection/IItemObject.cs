/*
 * Declares a reflected object item that exposes its item type and the wrapped object. It can save
 * an object and raises property-change notifications. It also offers BeginUpdate and StopUpdate
 * calls.
 */
using System;
using System.ComponentModel;

using Prisarix.Studio.Tree;

namespace Prisarix.Reflection
{
    public interface IItemObject : IItem, INotifyPropertyChanged, ICategoryProvider
	{
		IItemType ItemType {get;}
		void SaveObject(object objectToSave);
		object Object {get;}
        void StopUpdate();
        void BeginUpdate();
	}
}
