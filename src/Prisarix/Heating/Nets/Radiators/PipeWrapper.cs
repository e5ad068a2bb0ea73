using System;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.Data;
using Prisarix.Piping.Common.Pipes;
using Prisarix.WS.DbObjects;

namespace Prisarix.Heating.Nets.Radiators
{
    /// <summary>
    /// Класс-обертка над модельным трубным участком - выступает в роли IRefToDb для межкрупных схемно-трассировочных объектов
    /// </summary>
    [EvosProduct(typeof(DbPipeEvosProductPublisher), typeof(IHasDbPipe))]
    public sealed class PipeWrapper : IHasDbPipe, IRefToDb
    {
        /// <summary>
        /// Диаметр трубы
        /// </summary>
        private readonly double _diameter;

        /// <summary>
        /// Специфицированный модельный трубный участок 
        /// </summary>
        public DbPipe DbPipe { get; }

        /// <summary>
        /// With no database id, the key is the negated diameter truncated to int, so a 25.5
        /// diameter gives -25.
        /// </summary>
        public int DbKey => DbPipe.DbId <= 0 ? -(int)Diameter : DbPipe.DbId;

        /// <summary>
        /// Falls back to the constructor diameter when the database pipe has no positive diameter.
        /// </summary>
        public double Diameter => DbPipe.Diameter > 0 ? DbPipe.Diameter : _diameter;
        
        /// <summary>
        /// Always zero, because the wrapper carries no length of its own.
        /// </summary>
        public double Length => 0;

        public PipeWrapper(DbPipe dbPipe, double diameter)
        {
            // A null pipe becomes an empty DbPipe, so DbKey and Diameter can read DbPipe without a
            // null check.
            DbPipe = dbPipe ?? new DbPipe();
            _diameter = diameter;
        }
        
        public IDbObject EmptyDbRef => null;

        public IDbObject RefToDb => DbPipe;

        public Type Type => typeof(PipeWrapper);
    }
}
