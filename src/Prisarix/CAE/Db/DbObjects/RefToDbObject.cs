using System;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Utils;

namespace Prisarix.CAE.Db.DbObjects
{
	/// <summary>
	/// <para type="description">Базовый класс для ссылка на объект из базы данных</para>
	/// </summary>
	/// <seealso cref="RefToDbObject"/>
	public class RefToDbObject : IRefToDb
	{
		/// <summary>
		/// <para type="description">Клиентская сторона - кэш объекта из базы полученный по идентификатору из клиентского кода</para>
		/// </summary>
		/// <seealso cref="IDatabaseProxyComponent"/>
		/// <seealso cref="RefToDbObject"/>
		[NonSerialized]
		private IDbObject _dbRef;

		/// <summary>
		/// <para type="description">
		/// Метод, по которому определяется тип переменой ссылающейся на объект из базы данных
		/// </para>
		/// </summary>
		/// <returns>
		/// <para type="description">
		/// Фабрикуемый объект из базы данных с <see cref="IDbIdProvider.DbId"/> равное -1
		/// </para>
		/// </returns>
		/// <exception cref="Exception">
		/// <para type="description">Метод не реализован</para>
		/// </exception>
		protected virtual IDbObject EmptyDbRef()
		{
			throw new Exception("Method CreateDbRef not implemented in " + GetType().Name);
		}

		/// <summary>
		/// Hides a missing override as null, because callers through the interface may probe types
		/// that have no empty reference.
		/// </summary>
		IDbObject IRefToDb.EmptyDbRef
		{
			get
			{
				try
				{
					return EmptyDbRef();
				}
				catch
				{
					return null;
				}
			}
		}

		IDbObject IRefToDb.RefToDb
		{
			get
			{
				// A type without GetDbId yields null here instead of throwing on the database load
				// below.
				try
				{
					// ReSharper disable once UnusedVariable
					var dbId = GetDbId();
				}
				catch (Exception)
				{
					return null;
				}
				return DbRef;
			}
		}

		/// <inheritdoc cref="IRefToDb"/>
		/// <seealso cref="RefToDbObject"/>
		public Type Type => GetType();

		/// <summary>
		/// <para type="description">Метод добывания идентификатора объекта с базы данных</para>
		/// </summary>
		/// <returns>
		/// <para type="description">Идентификатор объекта</para>
		/// </returns>
		/// <exception cref="Exception">
		/// <para type="description">Метод не реализован</para>
		/// </exception>
		protected virtual int GetDbId()
		{
			throw new Exception("Method " + nameof(GetDbId) + " not implemented in " + GetType().Name);
		}

		/// <inheritdoc cref="IRefToDb"/>
		/// <seealso cref="RefToDbObject"/>
		/// <exception cref="Exception">
		/// <para type="description">Метод не реализован</para>
		/// </exception>
		public IDbObject Db => throw new Exception("Property " + nameof(Db) + " not implemented in " + GetType().Name);

		/// <summary>
		/// <para type="description">
		/// Свойство получения объекта (разработчиком) в зависимости от его идентификатора на клиенте
		/// </para>
		/// </summary>
		/// <seealso cref="IDbObject"/>
		/// <seealso cref="RefToDbObject"/>
		protected IDbObject DbRef
		{
			get
			{
				// The cached object is reused only while its DbId matches, so a changed id forces
				// a new load.
				var dbId = GetDbId();

				if (_dbRef is not null && _dbRef.DbId == dbId)
				{
					return _dbRef;
				}

				LoadDbObject(dbId);

				return _dbRef;
			}
		}

		/// <summary>
		/// <para type="description"> Загрузка объекта из БД </para>
		/// </summary>
		/// <param name="dbId">
		/// <para type="description"> Id объекта в БД </para>
		/// </param>
		private void LoadDbObject(int dbId)
		{
			// Cleared first, so an earlier object is never returned for a new id if the load
			// fails.
			_dbRef = null;

			var type = EmptyDbRef().GetType();

			IDatabaseProxyComponent pd;

			// When no database proxy is registered, the empty reference is used instead of
			// throwing.
			CwPlatform.TryResolve(out pd);

			var dataObj = pd != null
				? pd.GetDataObject(type, dbId)
				: null;

			if (dataObj != null)
			{
				_dbRef = dataObj.Object as IDbObject;
			}

			// Falls back to the empty reference when nothing is found or the object is of another
			// type. EmptyDbRef is called again here, so a subclass must create a new object on
			// each call or accept a shared one.
			if (_dbRef == null)
			{
				_dbRef = EmptyDbRef();
			}
		}
	}
}
