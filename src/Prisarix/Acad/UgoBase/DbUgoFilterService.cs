/*
 * Keeps filters for database blocks grouped by a resolved CLR type, loaded from and saved to
 * DbFilters.xml under the UGO root path. A type id is resolved to a type, and an instance of it is
 * created through a new net's object factory. If that instance is an IRefToDb with a non-null
 * EmptyDbRef, the filters are keyed by the EmptyDbRef's type; otherwise they are keyed by the type
 * itself. Load fills the dictionary that GetFilters and EditFilter work on, and Save flattens
 * every list back into the file.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Net;
using Prisarix.Data;
using Prisarix.Platform;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Acad.UgoBase
{
	/// <summary>
	/// Фильтры блоков в БД
	/// </summary>
	[ComponentAttribute]
	public sealed class DbUgoFilterService : IDbUgoFilterService
	{
		/// <summary>
		/// Lists stored here are the same objects GetFilters hands out, so changes made by callers
		/// reach Save.
		/// </summary>
		private readonly Dictionary<Type, List<DbUgoFilter>> _filterDictionary = new Dictionary<Type, List<DbUgoFilter>>();
		private readonly IUgoTypes _ugoTypes;
		private readonly IGlobVarsService _globVarsService;
		private readonly IAcadNetFactory _netFactory;

		private string FilePath => OS.PathCombiner.Combine(_globVarsService.UgoRootPath, @"DbFilters.xml");
		
		public DbUgoFilterService(IUgoTypes ugoTypes, IGlobVarsService globVarsService, IAcadNetFactory netFactory)
		{
			Guard.ThrowIf.Argument.IsNull(netFactory, "netFactory");
			Guard.ThrowIf.Argument.IsNull(ugoTypes, "ugoTypes");
			Guard.ThrowIf.Argument.IsNull(globVarsService, "globVarsService");

			_ugoTypes = ugoTypes;
			_globVarsService = globVarsService;
			_netFactory = netFactory;
		}

		public void Load()
		{
			var net = _netFactory.NewNet();
			_filterDictionary.Clear();
			var list = TableFile.Open<DbUgoFilter>(FilePath);
			foreach (DbUgoFilter filter in list)
			{
				try
				{
					Type typeById = _ugoTypes.GetTypeById(filter.TypeId);
					if (typeById == null)
					{
						// A filter whose type id is unknown, or whose resolution throws, is
						// skipped, so a later Save does not write it.
						continue;
					}
					if ((net.ObjectFactory.CreateObjectInstance(typeById) is IRefToDb refToDb))
					{
						if (refToDb.EmptyDbRef != null)
						{
							filter.FilterType = refToDb.EmptyDbRef.GetType();
						}
					}
					else
					{
						filter.FilterType = typeById;
					}
				}
				catch (Exception)
				{
					continue;
				}
				if (filter.FilterType == null)
				{
					continue;
				}
				// Filters that resolve to the same type are gathered in one list, in file order.
				if (_filterDictionary.TryGetValue(filter.FilterType, out List<DbUgoFilter> ugoFilterList))
				{
					ugoFilterList.Add(filter);
					continue;
				}
				ugoFilterList = new List<DbUgoFilter>
				                {
					                filter
				                };
				_filterDictionary.Add(filter.FilterType, ugoFilterList);
			}
		}

		public void Save()
		{
			TableFile.Save(FilterList, FilePath);
		}

		public void EditFilter(int typeId)
		{
			var net = _netFactory.NewNet();
			Type type;
			try
			{
				Type typeById = _ugoTypes.GetTypeById(typeId);
				var refToDb = net.ObjectFactory.CreateObjectInstance(typeById) as IRefToDb;
				type = refToDb != null && refToDb.EmptyDbRef != null ? refToDb.EmptyDbRef.GetType() : typeById;
			}
			catch (ArgumentException)
			{
				return;
			}
			// GetFilters adds an empty list for a type with no filters, so the entry exists before
			// it is replaced below.
			List<DbUgoFilter> filters = GetFilters(typeId);
			var obj = net.ObjectFactory.CreateObjectInstance(type);
			List<DbUgoFilter> result = DataFieldFilterBuilder.EditFilters(obj, filters);
			foreach (DbUgoFilter filter in result)
			{
				// Edited filters are stamped with the id used here, so they resolve to the same
				// key after Save and Load.
				filter.TypeId = typeId;
			}
			// Remove then Add replaces the whole list for the type with the editor's result.
			_filterDictionary.Remove(type);
			_filterDictionary.Add(type, result);
		}

		public List<DbUgoFilter> GetFilters(int typeId)
		{
			var net = _netFactory.NewNet();
			Type type;
			try
			{
				Type typeById = _ugoTypes.GetTypeById(typeId);
				var refToDb = net.ObjectFactory.CreateObjectInstance(typeById) as IRefToDb;
				type = (refToDb != null && refToDb.EmptyDbRef != null) ? refToDb.EmptyDbRef.GetType() : typeById;
			}
			catch (ArgumentException)
			{
				return new List<DbUgoFilter>();
			}
			// An empty list is registered rather than only returned, so filters a caller adds to
			// it are kept and saved.
			if (!_filterDictionary.TryGetValue(type, out List<DbUgoFilter> filterList))
			{
				filterList = new List<DbUgoFilter>();
				_filterDictionary.Add(type, filterList);
			}
			return filterList;
		}

		private IEnumerable<DbUgoFilter> FilterList
		{
			get
			{
				// Builds a new flat list on each read, one list after another in dictionary order.
				List<DbUgoFilter> list = new List<DbUgoFilter>();
				foreach (KeyValuePair<Type,List<DbUgoFilter>> filter in _filterDictionary)
				{
					list.AddRange(filter.Value);
				}
				return list;
			}
		}
	}
}
