/*
 * Keeps documents in an ArrayList and finds them by position or by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Studio.Solution;

public sealed class DocumentList : IDocuments, IEnumerable<IDocument>

{
	private readonly ArrayList _list = new ();
	/// <summary>
	/// The entries as documents; a non-document entry throws when it is reached.
	/// </summary>
	public IEnumerator<IDocument> GetEnumerator()
	{
		return _list.Cast<IDocument>().GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return _list.GetEnumerator();
	}
	public IDocument this[string name]
	{
		get
		{
			foreach(IDocument item in this)
			{
				// Names are compared without regard to case; the first match wins, and no match
				// gives null.
				if(String.Compare(item.Name, name, true) == 0)
				{
					return item;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Through the interface, a non-document entry reads as null, while the public indexer's cast
	/// throws InvalidCastException.
	/// </summary>
	IDocument IDocuments.this[int index] => this._list[index] as IDocument;

	public int Count => this._list.Count;

    public IDocument this[int index]
	{
	     get =>(IDocument)this._list[index];
	     set =>this._list[index] = value;
	}

    /// <summary>
    /// Returns the new entry's index. Remove drops the first equal entry and ignores absent ones.
    /// </summary>
    public int Add(IDocument item)
	{
		return this._list.Add (item);
	}

	public void Remove(IDocument item)
	{
		this._list.Remove(item);
	}

	public void Clear()
	{
		this._list.Clear ();
	}

}
