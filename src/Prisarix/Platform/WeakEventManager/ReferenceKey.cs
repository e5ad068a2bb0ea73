/*
 * A dictionary key for an object held weakly and matched by identity, not overridden Equals. The
 * identity hash is captured once, so lookups and removals still find the entry after the object is
 * collected.
 */
namespace Prisarix.Platform.WeakEventManager
{
  using System;
  using System.Runtime.CompilerServices;
  /// <summary>
  /// Ключ для хранения ссылки на объект.
  /// </summary>
  /// <typeparam name="TObject">Объект</typeparam>
  public readonly struct ReferenceKey<TObject>
    where TObject: class
  {
    private readonly WeakReference<TObject> _source;
    private readonly int _hashcode;

    public ReferenceKey(TObject source)
    {
      Guard.ThrowIf.Argument.IsNull(source, nameof(source));
      _source = new WeakReference<TObject>(source);
      _hashcode = RuntimeHelpers.GetHashCode(source);
    }
    /// <summary>
    /// Источник для компонента или null, если источник недоступен
    /// </summary>
    /// <value>Источник</value>
    public TObject Source => GetTarget();
    public override int GetHashCode()
    {
      return _hashcode;
    }
    /// <summary>
    /// Equal when both keys point to the same live object. If either target is gone, only copies of
    /// the same key match, because struct copies share their WeakReference. Two keys built
    /// separately for one object stop matching after collection.
    /// </summary>
    public override bool Equals(object o)
    {
      if (!(o is ReferenceKey<TObject>))
      {
        return false;
      }
      var obj = (ReferenceKey<TObject>) o;
      if (_hashcode != obj._hashcode)
      {
        return false;
      }
      var s1 = Source;
      var s2 = obj.Source;
      if (s1==null|| s2==null)
      {
        return _source==obj._source;
      }
      return s1 == s2;
    }

    private TObject GetTarget()
    {
      if (!_source.TryGetTarget(out TObject target))
      {
        return default(TObject);
      }
      return target;
    }

    public static bool operator ==(ReferenceKey<TObject> key1, ReferenceKey<TObject> key2)
    {
      return key1.Equals(key2);
    }
    public static bool operator !=(ReferenceKey<TObject> key1, ReferenceKey<TObject> key2)
    {
      return !key1.Equals(key2);
    }
	}
}
