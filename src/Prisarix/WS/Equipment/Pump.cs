/*
 * Models a pump placed as a fixture and bound to a DbPump record. It sets the pump's head and flow
 * from that record beside the head and flow the system requires. SystemHead, GivenHead,
 * RequiredFlow and SafeCoefficient are UGO properties. RequiredPumpHead is recomputed from the
 * first two and the coefficient on every read. The actual head and flow fall back to 0 when no
 * DbPump is bound. PumpUserDbIdSelector names DbPump as the record type for the vertical pump's
 * equipment picker.
 */
using System;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Graphic;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.Calc;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Piping.Common.Localization;
using Prisarix.Reflection;
using Prisarix.WS.DbObjects;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Data.UI;

namespace Prisarix.WS.Equipment
{
    /// <summary>
    /// Насос
    /// </summary>
    [UgoType(
        Code = 6053,
        Text = PipingDBLocalizationDictionary.Насос,
        Version = Pump.Version
    )]
    public sealed class Pump : TbFixtureBase, IPump
    {
        /// <summary>
        /// Версия 16
        /// </summary>
        public const int Version = 16;

        /// <summary>
        /// The property initializer and the UGO default are both true; keep the two equal if either
        /// one changes.
        /// </summary>
        [Property(
            Text = PlatformLocalizationDictionary.Неактивный,
            Category = PlatformLocalizationDictionary.Главная)]
        [PropertyOrder(101)]
        [UgoProperty(DefValue = true)]
        public override bool IsDoMarking { get; set; } = true;

        public Pump(IAcadNet net) : base(net) { }

        protected override IDbObject EmptyDbRef()
        {
            return DbPump.EmptyObjRef;
        }

        [SpecField(Text = PlatformLocalizationDictionary.Оборудование)]
        public DbPump Db
        {
            // Null whenever DbRef is missing or is not a DbPump, and that null is what makes
            // ActualPumpHead and ActualPumpFlow read 0.
            get { return DbRef as DbPump; }
        }

        [UgoProperty(DefValue = 0.0)]
        [PropertyOrder(305)]
        [Property(
            Text = PipingCommonLocalizationDictionary.РасчетныйНапор_М,
            Category = PlatformLocalizationDictionary.Состояние,
            ReadOnly = true)]
        public double SystemHead { get; set; }

        [UgoProperty(DefValue = 0.0)]
        [PropertyOrder(306)]
        [Property(
            Text = PipingCommonLocalizationDictionary.ГарантированныйНапор_М,
            Category = PlatformLocalizationDictionary.Состояние,
            ReadOnly = true)]
        public double GivenHead { get; set; }

        private double _safeCoefficient;
        [UgoProperty(DefValue = 0.0)]
        [PropertyOrder(307)]
        [Property(
            Text = PipingCommonLocalizationDictionary.Коэффициет_запаса_напора_насоса,
            Category = PlatformLocalizationDictionary.Состояние)]
        public double SafeCoefficient
        {
            get { return _safeCoefficient; }
            // Negative values are ignored and the old value is kept: setting -0.2 after 1.1 leaves
            // 1.1. Zero is accepted, and NaN is also dropped because NaN >= 0 is false.
            set { if (value >= 0) _safeCoefficient = value; }
        }

        /// <summary>
        /// Has no backing field and no UgoProperty mark, so it follows any change to SystemHead,
        /// GivenHead or SafeCoefficient on the next read.
        /// </summary>
        [PropertyOrder(308)]
        [Property(
            Text = PipingCommonLocalizationDictionary.ТребуемыйДополнительныйНапор_М,
            Category = PlatformLocalizationDictionary.Состояние,
            ReadOnly = true)]
        public double RequiredPumpHead => PumpHeadCalculator.Calculate(SystemHead, GivenHead, SafeCoefficient);

        [PropertyOrder(309)]
        [Property(
            Text = PipingCommonLocalizationDictionary.НасосныйНапор_М,
            Category = PlatformLocalizationDictionary.Состояние,
            ReadOnly = true)]
        public double ActualPumpHead => Db?.Head ?? 0;

        [UgoProperty(DefValue = 0.0)]
        [PropertyOrder(310)]
        [Property(
            Text = PipingCommonLocalizationDictionary.Расход_М_ч,
            Category = PlatformLocalizationDictionary.Состояние,
            ReadOnly = true)]
        public double RequiredFlow { get; set; }

        [PropertyOrder(311)]
        [Property(
            Text = PipingCommonLocalizationDictionary.РасходНасоса_М_ч,
            Category = PlatformLocalizationDictionary.Состояние,
            ReadOnly = true)]
        public double ActualPumpFlow => Db?.Feed ?? 0;

        public bool IsClosed
        {
            // Fixed for every pump, whatever its data: a pump is never closed, and its resistance
            // factor is always read-only.
            get { return false; }
        }

        public bool IsResistenceFactorReadonly
        {
            get { return true; }
        }

    }

    public class PumpUserDbIdSelector : IObjectTypeSelector
    {
        public Type SelectType()
        {
            // Fixed to DbPump, so the selector needs no instance state.
            return typeof(DbPump);
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="PumpUserDbIdSelector"/>.
        /// </summary>
        public PumpUserDbIdSelector()
        {
        }
    }
}
