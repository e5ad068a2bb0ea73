/*
 * A composite, categorised, observable pattern with a file path and document schema, offering
 * checking, saving, save-as and a default expand filter.
 */
using System;
using System.ComponentModel;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;

namespace Prisarix.Kit.Doc_Core
{
	public interface IPattern : IItemComposite, IItem, ICategoryProvider, INotifyPropertyChanged
	{
		void SaveAs(string path);

		void Check();
		string Path { get; }
		DocSchema DocSchema { get; }

		void Save();

		Predicate<IItem> DefaultExpandFilter { get; }
	}
}
