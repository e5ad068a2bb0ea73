// Stand-in for Xbim, written from the callers: the entity base that keeps attribute values and records undo steps.
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Ifc;

namespace Xbim.Common
{
    /// <summary>
    /// Anything the model persists.
    /// </summary>
    public interface IPersist
    {
    }

    /// <summary>
    /// An entity instance of a model, known by its label (the number after # in the STEP file).
    /// </summary>
    public interface IPersistEntity : IPersist
    {
        int EntityLabel { get; }

        IModel Model { get; }
    }

    /// <summary>
    /// A value of a defined type (label, length, ratio...): its plain value is a string, a double or a long.
    /// </summary>
    public interface IExpressValueType
    {
        object Value { get; }
    }

    /// <summary>
    /// Base of every entity class. Attribute values are kept by attribute name, so that the STEP writer
    /// and reader can go through them in schema order; every change made inside a transaction leaves an
    /// undo step in it.
    /// </summary>
    public abstract class PersistEntity : IPersistEntity
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public int EntityLabel { get; internal set; }

        public IModel Model => Store;

        internal IfcStore Store { get; set; }

        protected T GetAttr<T>(string name)
        {
            return _values.TryGetValue(name, out var value) && value is T typed ? typed : default;
        }

        protected void SetAttr(string name, object value)
        {
            var had = _values.TryGetValue(name, out var old);
            Store?.Log(() => SetValueRaw(name, had ? old : null));
            SetValueRaw(name, value);
        }

        protected IItemSet<T> GetList<T>(string name)
        {
            if (!_values.TryGetValue(name, out var list))
            {
                list = new ItemSet<T>(this);
                _values[name] = list;
            }
            return (IItemSet<T>)list;
        }

        /// <summary>
        /// The stored value of an attribute, or null when it is unset (a list is created on first use).
        /// </summary>
        internal object GetValue(string name)
        {
            return _values.TryGetValue(name, out var value) ? value : null;
        }

        internal void SetValueRaw(string name, object value)
        {
            if (value == null)
                _values.Remove(name);
            else
                _values[name] = value;
        }

        /// <summary>
        /// Called once when the model creates the entity, to fill in what the model sets by itself.
        /// </summary>
        protected internal virtual void OnCreated()
        {
        }

        /// <summary>
        /// Entities of the model that refer to this one, found by scanning the instances of type T.
        /// </summary>
        protected IEnumerable<T> Referencing<T>(Func<T, bool> refersHere)
        {
            if (Store == null)
                return Enumerable.Empty<T>();
            return Store.Instances.OfType<T>().Where(refersHere).ToList();
        }

        public override string ToString() => $"#{EntityLabel}={GetType().Name}";
    }
}
