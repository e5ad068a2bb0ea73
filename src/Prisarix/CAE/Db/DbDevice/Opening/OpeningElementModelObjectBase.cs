/*
 * Holds a database object and a usage string. The object is required, and the usage string is
 * fixed once the wrapper is built. The same stored object is exposed as both EmptyDbRef and
 * RefToDb, and its runtime type is exposed through Type. Subclasses only narrow which concrete
 * database type the constructor accepts.
 */
using System;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Reflection;

namespace Prisarix.CAE.Db.DbDevice.Opening
{
    public abstract class OpeningElementModelObjectBase : IRefToDb
    {
        protected OpeningElementModelObjectBase(IDbObject db, string usage)
        {
            // Rejecting null here means Type and both references can read _db later without null
            // checks.
            Guard.ThrowIf.Argument.IsNull(db, nameof(db));

            _db = db;
            Usage = usage;
        }

        private readonly IDbObject _db;

        public IDbObject EmptyDbRef => _db;

        public IDbObject RefToDb => _db;

        public Type Type => _db.GetType();

        /// <summary>
        /// Shown read-only in the property grid, since the value is set only by the constructor.
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.MarkersProvider_Usage, Category = PlatformLocalizationDictionary.Common_General, ReadOnly = true)]
        public string Usage { get;}
    }
}
