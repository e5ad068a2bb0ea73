/*
 * Saves and loads database documents. Serialize calls the document's Save, and Deserialize creates
 * the configured type and opens the file with it.
 */
using System;
using Prisarix.Studio.Solution;

namespace Prisarix.Data;

public class DataBaseSerializer : IObjectSerializer
{
	private readonly Type _type;

	public DataBaseSerializer(Type type)
	{
		_type = type;
	}

	public void Serialize(string fileName, object item)
	{
		(item as DataBaseDocument)!.Save(fileName);
	}

	public object Deserialize(string fileName)
	{
		var obj = Activator.CreateInstance(_type) as DataBaseDocument;

		obj!.Open(fileName);

		return obj;
	}
}
