/*
 * Wraps a Bypass as a pipe properties object that is published through the DbPipe product
 * publisher. The catalogue pipe comes from the bypass's PipeDb, and the three IRefToDb members
 * forward to the bypass. Length is a settable value in metres, held apart from the bypass, and
 * LengthMm reports it rounded to whole millimetres.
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
public sealed class BypassExProperties : HasDbPipe, IRefToDb
{
    public BypassExProperties(Bypass bypass)
    {
        Bypass = bypass;
    }

    [SubProperty]
    public Bypass Bypass { get; }

    private IRefToDb RefToDbObject => Bypass;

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
    /// Throws instead of returning null, so a caller gets either a DbPipe or an exception.
    /// </summary>
    public override DbPipe DbPipe => Bypass.PipeDb ?? throw new InvalidOperationException("BypassExProperties.DbPipe is null");
}
