/*
 * Presents a vertical pipe part as a pipe-bearing object. Its database pipe and reference members
 * come from the part, and its length is derived from the part's heights.
 */
using System;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.Data;
using Prisarix.PipingDB;
using Prisarix.Reflection;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Pipes
{
    [EvosProduct(typeof(DbPipeEvosProductPublisher), typeof(IHasDbPipe))]
    public sealed class TbVerticalPipePartExProperties : HasDbPipe, IRefToDb
    {
        public TbVerticalPipePartExProperties(TbVerticalPipePart pipePart)
        {
            PipePart = pipePart;
        }

        [SubProperty]
        public TbVerticalPipePart PipePart { get; }

        /// <summary>
        /// Views the part through IRefToDb, so the three reference members below forward to it.
        /// </summary>
        private IRefToDb RefToDbObject => PipePart;

        [Property(
            Category = PlatformLocalizationDictionary.Геометрия,
            Text = CadToolwareLocalizationDictionary.ПроектнаяДлина)]
        public override double Length
        {
            // The height difference is divided by 1000 and rounded to three decimals; for example,
            // 3250 and 500 give 2.75. Math.Round rounds midpoints to even.
            get => Math.Round((PipePart.HeightUp - PipePart.HeightDown) / 1000.0, 3);
            // Assignments are ignored, so the length always reflects the part's current heights.
            set { }
        }

        public IDbObject EmptyDbRef => RefToDbObject.EmptyDbRef;

        public IDbObject RefToDb => RefToDbObject.RefToDb;

        public Type Type => RefToDbObject.Type;

        public override DbPipe DbPipe => PipePart.PipeDb;
    }
}
