/*
 * A dictionary key that pairs a weakly held object with a property name. It matches by object
 * identity, not by overridden Equals. The hash is fixed at construction, so the key keeps the same
 * bucket after the object is collected.
 */
namespace Prisarix.Platform.WeakEventManager
{
  using System;
  using System.Runtime.CompilerServices;
  /// <summary>
  /// Ключ для хранения ссылки на объект отдельного свойства и ссылка на объект
  /// </summary>
  /// <typeparam name="TObject">Объект, который PropertyChanged нужно отслеживать</typeparam>
  public readonly struct PropertyReferenceKey<TObject>
    where TObject: class
  {
    private readonly WeakReference<TObject> _source;
    private readonly string _propertyName;
    private readonly int _hashcode;
    public PropertyReferenceKey(TObject source, string propertyName)
    {
      Guard.ThrowIf.Argument.IsNull(propertyName, nameof(propertyName));
      Guard.ThrowIf.Argument.IsNull(source, nameof(source));
      _source = new WeakReference<TObject>(source);
      // RuntimeHelpers.GetHashCode gives the identity hash and ignores any GetHashCode override.
      // It is combined with the name hash as nameHash * 397 XOR identityHash.
      _hashcode = propertyName.GetHashCode()*397 ^ RuntimeHelpers.GetHashCode(source);
      _propertyName = propertyName;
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
    /// Compares the hash, then the name with ordinal equality, then the targets by reference. If
    /// either target has been collected, it compares the WeakReference instances instead, so a dead
    /// key equals only copies of itself, since struct copies share one WeakReference.
    /// </summary>
    public override bool Equals(object o)
    {
      if (!(o is PropertyReferenceKey<TObject>))
      {
        return false;
      }
      var obj = (PropertyReferenceKey<TObject>) o;
      if (_hashcode != obj._hashcode)
      {
        return false;
      }
      var s1 = Source;
      var s2 = obj.Source;
      if (_propertyName != obj._propertyName)
      {
        return false;
      }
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

    public static bool operator ==(PropertyReferenceKey<TObject> key1, PropertyReferenceKey<TObject> key2)
    {
      return key1.Equals(key2);
    }
    public static bool operator !=(PropertyReferenceKey<TObject> key1, PropertyReferenceKey<TObject> key2)
    {
      return !key1.Equals(key2);
    }
  }
}
