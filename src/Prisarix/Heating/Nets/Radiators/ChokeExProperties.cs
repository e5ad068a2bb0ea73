/*
 * Wraps a Choke as a pipe properties object that is published through the DbPipe product
 * publisher. The catalogue pipe comes from the stub's PipeDb, and the IRefToDb members forward to
 * the stub. Choke.CreateTubePart sets Length in metres for each tube segment, and LengthMm rounds
 * it to whole millimetres.
 */
namespace Prisarix.Heating.Nets.Radiators;

using System;
using Prisarix;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.Data;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Reflection;
using Prisarix.WS.DbObjects;

[EvosProduct(typeof(DbPipeEvosProductPublisher), typeof(IHasDbPipe))]
public sealed class ChokeExProperties : HasDbPipe, IRefToDb
{
    public ChokeExProperties(Choke choke)
    {
        Choke = choke;
    }

    [SubProperty]
    public Choke Choke { get; }

    private IRefToDb RefToDbObject => Choke;

    [Property(
        Text = CadToolwareLocalizationDictionary.Длина_м_,
        Category = PlatformLocalizationDictionary.Properties
    )]
    public override double Length { get; set; }

    [Property(
        Text = CadToolwareLocalizationDictionary.Длина_мм_,
        Category = PlatformLocalizationDictionary.Properties
    )]
    public double LengthMm => Math.Round(Length * 1000);

    public IDbObject EmptyDbRef => RefToDbObject.EmptyDbRef;
    public IDbObject RefToDb => RefToDbObject.RefToDb;
    public Type Type => RefToDbObject.Type;

    /// <summary>
    /// Throws when the stub has no DbPipe reference instead of returning null.
    /// </summary>
    public override DbPipe DbPipe => Choke.PipeDb ?? throw new InvalidOperationException("ChokeExProperties.DbPipe is null");
}
