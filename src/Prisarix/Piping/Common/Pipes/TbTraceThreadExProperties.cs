/*
 * Exposes a trace thread's pipe data as an editable property set. The pipe record and the
 * database-reference members are read through the wrapped thread on every access, while the length
 * is kept in this object itself.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.Data;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;
using Prisarix.PipingDB;

namespace Prisarix.Piping.Common.Pipes;

[EvosProduct(typeof(DbPipeEvosProductPublisher),
	typeof(IHasDbPipe))]
public sealed class TbTraceThreadExProperties : HasDbPipe, IRefToDb
{
	/// <summary>
	/// The thread is stored without a null check, and every member that forwards to it dereferences
	/// it.
	/// </summary>
	public TbTraceThreadExProperties(TbTraceThread thread)
	{
		Thread = thread;
	}

	[SubProperty]
	public TbTraceThread Thread { get; }

	/// <summary>
	/// Viewing the thread through the interface lets the three members below forward to its
	/// implementation.
	/// </summary>
	private IRefToDb RefToDbObject => Thread;

	[Property(Text = CadToolwareLocalizationDictionary.Длина0,
		Category = PlatformLocalizationDictionary.Добавить)]
	public override double Length { get; set; }

	[Property(Text = CadToolwareLocalizationDictionary.ДлинаВ_мм,
		Category = PlatformLocalizationDictionary.Добавить)]
	public double LengthMm => Math.Round(Length * 1000);

	#region IRefToDb members

	public IDbObject EmptyDbRef => RefToDbObject.EmptyDbRef;

	public IDbObject RefToDb => RefToDbObject.RefToDb;

	public Type Type => RefToDbObject.Type;

	#endregion

	/// <summary>
	/// Follows the thread's current pipe record, so the properties reflect later changes to the
	/// thread.
	/// </summary>
	public override DbPipe? DbPipe => Thread.Db;
}
