/*
 * Holds a lazily resolved reference from an owner object to another CAD object by its global id.
 * The id decides what is referenced: setting AcId drops the cached object, and RefObject opens the
 * object through the owner's net on the next read. The list form also sits in a shared list, and
 * RemoveRef takes it out of that list.
 */
using System;
using System.Collections;

namespace Prisarix.Acad;

[Serializable]
public sealed class AcadObjectRef
{
	private IList _refs;
	private readonly bool _isListRef;
	private IAcadObject _refObject;
	private GlobalId _AcId;

	private AcadObjectRef()
	{
	}

	public AcadObjectRef(INetObject myObject)
	{
		AcId = default;
		MyObject = myObject;
	}

	public AcadObjectRef(INetObject myObject, IList refs)
	{
		AcId = default;
		MyObject = myObject;
		_isListRef = true;
		_refs = refs;
	}

	public void RemoveRef()
	{
		if (_isListRef)
		{
			if (_refs != null && _refs.Contains(this))
			{
				_refs.Remove(this);
			}

			_refs = null;
		}

		AcId = default;
	}

	public IAcadObject RefObject
	{
		get
		{
			if (_refObject == null)
			{
				if (AcId.IsNull)
				{
					return null;
				}

				IAcadNet net = MyObject.Net;
				try
				{
					_refObject = net.OpenObject(AcId);
				}
				catch (Exception ex)
				{
					// A failure is logged and null is returned without caching, so the next read
					// tries to open the object again.
					string message = $"Can't open reference object\nObject name: {MyObject}\nObject type: {MyObject.GetType().FullName}";
					Studio.Utils.ExceptionLogger.Log(ex, message);
					return null;
				}
			}

			return _refObject;
		}
		set
		{
			if (value != null)
			{
				_AcId = value.AcId;
			}
			else
			{
				_AcId = default;
			}

			_refObject = value;
		}
	}

	public INetObject MyObject { get; }

	public GlobalId AcId
	{
		get => _AcId;
		set
		{
			_AcId = value;
			_refObject = null;
		}
	}
}
