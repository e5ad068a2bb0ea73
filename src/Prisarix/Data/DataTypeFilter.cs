/*
 * Holds a set of field filters for one data type and converts them to and from a string of tokens
 * separated by semicolons, each of the form [text]==value. Setting Filter parses the tokens
 * against the type's available filter properties and adds a copy of each match carrying the parsed
 * value. It then rebuilds the item type so that a name property and one item property per active
 * filter are exposed for editing. Check and DataFilter apply the active filters together, and an
 * object passes only when every filter accepts it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;

namespace Prisarix.Data
{
    /// <summary>
    /// Represents a data type filter to be used for filtering 
    /// purposes in a data space
    /// </summary>
    public class DataTypeFilter : ItemComposite, IItemObject
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">
        /// Represents a data type
        /// </param>
        public DataTypeFilter(Type type, string filter)
            : this(type,string.Empty, filter)
        {
        }


        /// <summary>
        /// Each instance owns its own item type. BuildItemType, AddFilter and RemoveFilter keep its
        /// property list in step with _filter.
        /// </summary>
        public IItemType ItemType { get; } = new DataFieldFilterItemType();

        public DataTypeFilter(Type type, string name, string filter)
        {
            _filterName = name;
            // Properties must be set before Filter is assigned, because parsing looks names up in
            // it.
            Properties = DataFieldFilterCache.GetFilterProps(type);
            _filter = new List<DataFieldFilter>();
            Filter = filter;
        }
        #endregion

        private readonly string _filterName;

        /// <summary>
        /// Created by BuildItemType, which runs on every Filter assignment including the one in the
        /// constructor, so it is set once construction finishes.
        /// </summary>
        private FilterNameItemProperty _nameProp;

        private readonly List<DataFieldFilter> _filter;

        public MultiPredicateFilter<IItem> DataFilter()
        {
            var predicateFilters = new List<IPredicateFilter<IItem>>();
            foreach (var filter in _filter)
            {
                var filter1 = filter;
                // Each predicate tests its own filter, casting the item to IDataObject, and is
                // labelled with that filter's Text.
                predicateFilters.Add(new PredicateFilter<IItem>(true,x => filter1.Check(x as IDataObject),filter.Text));
            }
            return new MultiPredicateFilter<IItem>(predicateFilters);
        }

        public string GetName()
        {
            // A null name given to the constructor yields null. Otherwise the current value of the
            // name property is returned, so edits made through it show here.
            if (_filterName == null)
            {
                return _filterName;
            }
            return _nameProp.GetValue(null).ToString();
        }

        private void BuildItemType()
        {
            ItemType.ItemPropertes.Clear();
            _nameProp = new FilterNameItemProperty();
            _nameProp.SetValue(null, _filterName);
            ItemType.ItemPropertes.Add(_nameProp);
            foreach (var filter in _filter)
            {
                ItemType.ItemPropertes.Add(new DataFieldFilterItemProperty(filter));
            }
        }

        /// <summary>
        /// Represents a filter string
        /// </summary>
        public string Filter
        {
            get
            {
                return BuildFilter();
            }
            set
            {
                // Old filters are cleared first. If parsing throws, the exception is swallowed and
                // the set stays empty, and the item type is rebuilt either way.
                _filter.Clear();
                try
                {
                    _filter.AddRange(ParseFilter(value));
                }
                catch (Exception)
                {
                }
                BuildItemType();
            }
        }

        public bool Check(IDataObject dataObj)
        {
            if (dataObj == null)
            {
                // A null object passes. Otherwise every active filter must accept the object, and
                // an empty filter set accepts everything.
                return true;
            }
            foreach (var filter in _filter)
            {
                if (!filter.Check(dataObj))
                {
                    return false;
                }
            }
            return true;
        }

        private string BuildFilter()
        {
            var str = string.Empty;
            for (var i = 0; i < _filter.Count; i++)
            {
                // Each filter adds its own GetFilterString text, and no separator is inserted
                // here.
                str += _filter[i].GetFilterString();
            }
            return str;
        }

        private List<DataFieldFilter> ParseFilter(string filter)
        {
            var result = new List<DataFieldFilter>();
            if (!string.IsNullOrEmpty(filter))
            {
                var tokens = filter.Split(';');
                foreach (var token in tokens)
                {
                    // For "[Price]==10" group 1 is "Price" and group 2 is "10". A token with no
                    // match is skipped.
                    var regex = new Regex(@"\[(.*)\]==(.*)");
                    if (regex.IsMatch(token))
                    {
                        var m = regex.Match(token);
                        var name = m.Groups[1].Value;
                        var value = m.Groups[2].Value;
                        foreach (var df in Properties)
                        {
                            // Names are matched against each property's Text, and only the first
                            // match is used; a name with no match is dropped. The value string is
                            // converted to that property's type and set on the copy.
                            if (df.Text == name)
                            {
                                var fp = df.CreateCopy();
                                fp.Value = Converter.ToObject(value, df.GetPropertyType());
                                result.Add(fp);
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }
        
        #region Properties
        
        internal List<DataFieldFilter> Properties { get; }
        
        #endregion

        

        #region Implementation of IItemObject

        public void SaveObject(object objectToSave)
        {

        }

        public object Object {
            get { return null; }
        }

        public void StopUpdate()
        {
        }

        public void BeginUpdate()
        {
        }

        #endregion

        #region Events

        internal void AddFilter(DataFieldFilter fp)
        {
            // Only filters from this type's Properties are accepted, and one whose Text is already
            // active is ignored. The accepted copy takes the caller's value and gets its own item
            // property.
            if (Properties.Contains(fp))
            {
                foreach (var filter in _filter)
                {
                    if (filter.Text == fp.Text)
                    {
                        return;
                    }
                }
                var copy = fp.CreateCopy();
                copy.Value = fp.Value;
                _filter.Add(copy);
                ItemType.ItemPropertes.Add(new DataFieldFilterItemProperty(copy));
            }

        }

        internal void RemoveFilter(DataFieldFilter fp)
        {
            // Finds the item property that wraps this exact filter instance and removes only the
            // first one. Returning right after Remove ends the loop over the changed list.
            if (_filter.Contains(fp))
            {
                _filter.Remove(fp);
                foreach (var prop in ItemType.ItemPropertes)
                {
                    var df = prop as DataFieldFilterItemProperty;
                    if (df != null && df.FilterProp == fp)
                    {
                        ItemType.ItemPropertes.Remove(df);
                        return;
                    }
                }

            }
        }

        #endregion

        /// <summary>
        /// Static, so one setting is shared by all instances.
        /// </summary>
        public static bool IsUseUgoFilters { get; set; } = true;
    }
}
