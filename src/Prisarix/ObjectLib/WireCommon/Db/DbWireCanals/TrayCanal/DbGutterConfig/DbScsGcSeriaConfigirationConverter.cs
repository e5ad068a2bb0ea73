/*
 * Upgrades stored gutter series configurations from an older child layout to a newer one.
 * Convert(IDataTypedSource) walks every data object and skips those that are not configurations.
 * For configs lacking a GutterSegment it runs the private Convert, which calls one helper per
 * element kind in a fixed order, and saves the result. Each helper detaches the legacy child if
 * present, creates the missing new-style children, and moves the legacy series values and children
 * onto the first new item it creates. Configs still without a straight partition then get their
 * partition text localized and are saved.
 */
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    public sealed class DbScsGcSeriaConfigirationConverter : IDbConverter
    {
        #region Public: IDbConverter members

        public void Convert(IDataTypedSource dataTypedSource)
        {
            foreach (var dataObject in dataTypedSource.DataObjects)
            {
                var config = dataObject.Object as DbScsGcSeriaConfigiration;
                if (config == null)
                {
                    continue;
                }

                // A null GutterSegment is what triggers the layout conversion; configs that
                // already have one go straight to the partition check below.
                if (config.GutterSegment == null)
                {
                    Convert(config);
                    dataObject.SaveObject(config);
                }

                // A config converted just above has been given a DbGcStrightPartition by
                // ConvertStrightSegment, so if GetChild finds it the label step is skipped; only
                // configs still without that child get the localized GutterPartition text and a
                // second save.
                if (config.GetChild<DbGcStrightPartition>() != null)
                {
                    continue;
                }

                config.GutterPartition.Text = LocalizationManager.Localize(WireCommonLocalizationDictionary.Partition);
                dataObject.SaveObject(config);
            }
        }


        #endregion

        #region Private: Instance methods

        /// <summary>
        /// Runs the helpers with straight segment and partition first and passages last; apart from
        /// ConvertStrightSegment, each adds only the new-style items whose property is still null,
        /// so kinds that already exist get nothing added.
        /// </summary>
        private void Convert(DbScsGcSeriaConfigiration config)
        {
            ConvertStrightSegment(config);
            ConvertPlainBend(config);
            ConvertVerticalBendInner(config);
            ConvertVerticalBendOuter(config);
            ConvertVerticalBendUniversal(config);
            ConvertTriple(config);
            ConvertCross(config);
            ConvertPassages(config);
        }

        private void ConvertPassages(DbScsGcSeriaConfigiration config)
        {
            if (config.HPassage == null)
            {
                // A missing HPassage is filled with a MODEL_BODY_PASSAGE item and a missing
                // VPassage, below, with a FITTING_BODY_PASSAGE item; neither takes data from a
                // legacy child.
                var passage = new DbGcMsPassage {PassageType = GutterPassageType.MODEL_BODY_PASSAGE};
                config.Children.Add(passage);
            }

            if (config.VPassage == null)
            {
                var passage = new DbGcMsPassage {PassageType = GutterPassageType.FITTING_BODY_PASSAGE};
                config.Children.Add(passage);
            }
        }

        private void ConvertCross(DbScsGcSeriaConfigiration config)
        {
            // The legacy cross is captured before removal because its series values and children
            // are read after it leaves config.Children; if CrossY and CrossU both already exist it
            // is still removed and its children are not moved anywhere.
            var oldCross = config.CrossOld;
            if (oldCross != null)
            {
                config.Children.Remove(oldCross);
            }

            if (config.CrossY == null)
            {
                var cross = new DbGcCross {CrossType = CrossType.SIDE_VIEW};
                if (oldCross != null)
                {
                    cross.CrossSeria = oldCross.CrossSeria;
                    cross.CrossCoverSeria = oldCross.CrossCoverSeria;

                    // The children are copied to a list before Clear because Clear empties the
                    // very collection being read; each child therefore leaves the old cross before
                    // it is added to the new one.
                    var children = new List<IItem>();
                    children.AddRange(oldCross.Children);
                    oldCross.Children.Clear();
                    foreach (var child in children)
                    {
                        cross.Children.Add(child);
                    }
                }

                config.Children.Add(cross);
            }

            if (config.CrossU == null)
            {
                // The side view block has already emptied oldCross.Children, so a top view created
                // in the same call gets only the series values; for example, an old cross with
                // three children and neither view present yields a side view with three children
                // and a top view with none.
                var cross = new DbGcCross {CrossType = CrossType.TOP_VIEW};
                if (oldCross != null)
                {
                    cross.CrossSeria = oldCross.CrossSeria;
                    cross.CrossCoverSeria = oldCross.CrossCoverSeria;

                    var children = new List<IItem>();
                    children.AddRange(oldCross.Children);
                    oldCross.Children.Clear();
                    foreach (var child in children)
                    {
                        cross.Children.Add(child);
                    }
                }

                config.Children.Add(cross);
            }
        }

        private void ConvertTriple(DbScsGcSeriaConfigiration config)
        {
            // Same pattern as ConvertCross for tees: the legacy item is removed, SIDE_VIEW then
            // TOP_VIEW are created when missing, and only the first one created in this call
            // inherits the legacy children.
            var oldTriple = config.TripleOld;
            if (oldTriple != null)
            {
                config.Children.Remove(oldTriple);
            }

            if (config.TripleY == null)
            {
                var triple = new DbGcTriple {TripleType = TripleType.SIDE_VIEW};

                if (oldTriple != null)
                {
                    triple.TripleCoverSeria = oldTriple.TripleSeria;
                    triple.TripleSeria = oldTriple.TripleSeria;

                    var children = new List<IItem>();
                    children.AddRange(oldTriple.Children);
                    oldTriple.Children.Clear();
                    foreach (var child in children)
                    {
                        triple.Children.Add(child);
                    }
                }

                config.Children.Add(triple);
            }

            if (config.TripleU == null)
            {
                var triple = new DbGcTriple {TripleType = TripleType.TOP_VIEW};

                if (oldTriple != null)
                {
                    triple.TripleCoverSeria = oldTriple.TripleSeria;
                    triple.TripleSeria = oldTriple.TripleSeria;

                    var children = new List<IItem>();
                    children.AddRange(oldTriple.Children);
                    oldTriple.Children.Clear();
                    foreach (var child in children)
                    {
                        triple.Children.Add(child);
                    }
                }

                config.Children.Add(triple);
            }
        }

        private void ConvertVerticalBendUniversal(DbScsGcSeriaConfigiration config)
        {
            // Adds a plain universal vertical bend when none exists; there is no legacy item to
            // carry over for this kind.
            if (config.VBendUniversal == null)
            {
                var bendUniversal = new DbGcVBendUniversal();
                config.Children.Add(bendUniversal);
            }
        }

        private void ConvertVerticalBendOuter(DbScsGcSeriaConfigiration config)
        {
            // Only the 90-degree outer bend inherits the legacy bend's series values and children;
            // the 45-degree and 0-to-90 bends are created empty.
            var oldBendOuter = config.VerticalBendOuterOld;
            if (oldBendOuter != null)
            {
                config.Children.Remove(oldBendOuter);
            }

            // New bends are gathered here and added after all three checks, so each null test
            // reads the config as it was before any new bend was added.
            var newBendsOuter = new List<IItem>();

            if (config.VBendOuter90 == null)
            {
                var verticalBend90 = new DbGcVBendOuter {BendType = ScsVerticalBendTypeEnum.ANGLE_90};

                if (oldBendOuter != null)
                {
                    verticalBend90.BendOuterSeria = oldBendOuter.BendOuterSeria;
                    verticalBend90.BendOuterCoverSeria = oldBendOuter.BendOuterCoverSeria;

                    var children = new List<IItem>();
                    children.AddRange(oldBendOuter.Children);
                    oldBendOuter.Children.Clear();
                    foreach (var child in children)
                    {
                        verticalBend90.Children.Add(child);
                    }
                }

                newBendsOuter.Add(verticalBend90);
            }

            if (config.VBendOuter45 == null)
            {
                var verticalBend45 = new DbGcVBendOuter {BendType = ScsVerticalBendTypeEnum.ANGLE_45};
                newBendsOuter.Add(verticalBend45);
            }

            if (config.VBendOuter0To90 == null)
            {
                var verticalBend045 = new DbGcVBendOuter {BendType = ScsVerticalBendTypeEnum.ANGLE_0_90};
                newBendsOuter.Add(verticalBend045);
            }

            foreach (var bend in newBendsOuter)
            {
                config.Children.Add(bend);
            }
        }

        private void ConvertVerticalBendInner(DbScsGcSeriaConfigiration config)
        {
            // Mirrors ConvertVerticalBendOuter for inner bends with the BendInner series
            // properties; with the legacy item present and all three kinds missing, the config
            // ends with three new inner bends, only the 90-degree one carrying the legacy
            // children.
            var oldBendInner = config.VerticalBendInnerOld;
            if (oldBendInner != null)
            {
                config.Children.Remove(oldBendInner);
            }

            var newBendsInner = new List<IItem>();

            if (config.VBendInner90 == null)
            {
                var verticalBend90 = new DbGcVBendInner {BendType = ScsVerticalBendTypeEnum.ANGLE_90};

                if (oldBendInner != null)
                {
                    verticalBend90.BendInnerSeria = oldBendInner.BendInnerSeria;
                    verticalBend90.BendInnerCoverSeria = oldBendInner.BendInnerCoverSeria;

                    var children = new List<IItem>();
                    children.AddRange(oldBendInner.Children);
                    oldBendInner.Children.Clear();
                    foreach (var child in children)
                    {
                        verticalBend90.Children.Add(child);
                    }
                }

                newBendsInner.Add(verticalBend90);
            }

            if (config.VBendInner45 == null)
            {
                var verticalBend45 = new DbGcVBendInner {BendType = ScsVerticalBendTypeEnum.ANGLE_45};
                newBendsInner.Add(verticalBend45);
            }

            if (config.VBendInner0To90 == null)
            {
                var verticalBend045 = new DbGcVBendInner {BendType = ScsVerticalBendTypeEnum.ANGLE_0_90};
                newBendsInner.Add(verticalBend045);
            }

            foreach (var bend in newBendsInner)
            {
                config.Children.Add(bend);
            }
        }
        
        private void ConvertPlainBend(DbScsGcSeriaConfigiration config)
        {
            // Horizontal bends come in four kinds, DIRECT, ANGLE_45, OPTIONAL_0_45 and OPTIONAL;
            // only DIRECT takes over the legacy bend's series values and children, and all new
            // ones are added together at the end.
            var newBends = new List<IItem>();

            var oldBend = config.HBendOld;
            if (oldBend != null)
            {
                config.Children.Remove(oldBend);
            }

            if (config.HBend90 == null)
            {
                var horizontalBend90 = new DbGcHBend {BendType = ScsBendTypeEnum.DIRECT};

                if (oldBend != null)
                {
                    horizontalBend90.BendSeria = oldBend.BendSeria;
                    horizontalBend90.BendCoverSeria = oldBend.BendCoverSeria;

                    var children = new List<IItem>();
                    children.AddRange(oldBend.Children);
                    oldBend.Children.Clear();
                    foreach (var child in children)
                    {
                        horizontalBend90.Children.Add(child);
                    }
                }

                newBends.Add(horizontalBend90);
            }

            if (config.HBend45 == null)
            {
                var horizontalBend45 = new DbGcHBend {BendType = ScsBendTypeEnum.ANGLE_45};
                newBends.Add(horizontalBend45);
            }

            if (config.HBend0To45 == null)
            {
                var horizontalBend045 = new DbGcHBend {BendType = ScsBendTypeEnum.OPTIONAL_0_45};
                newBends.Add(horizontalBend045);
            }

            if (config.HBend0To90 == null)
            {
                var horizontalBend090 = new DbGcHBend {BendType = ScsBendTypeEnum.OPTIONAL};
                newBends.Add(horizontalBend090);
            }

            foreach (var bend in newBends)
            {
                config.Children.Add(bend);
            }
        }

        private void ConvertStrightSegment(DbScsGcSeriaConfigiration config)
        {
            // Unlike the other helpers this one always adds a new segment and partition, whether
            // or not such children exist; a second call on the same config would add a second
            // pair, and the caller only reaches it when GutterSegment is null.
            var strightSegment = new DbGcStrightSegment();

            var guttserSeria = config.GutterOld;
            var partitionSeria = config.PartitionOld;
            var coverSeria = config.CoverOld;

            // Children of the legacy gutter and cover items are merged here, gutter children
            // first, and all end up under the one straight segment.
            var children = new List<IItem>();

            if (guttserSeria != null)
            {
                strightSegment.GutterSeria = guttserSeria.GutterSeria;
                config.Children.Remove(guttserSeria);
                children.AddRange(guttserSeria.Children);
                guttserSeria.Children.Clear();
            }

            var strightPartition = new DbGcStrightPartition();

            if (partitionSeria != null)
            {
                // The new partition keeps only the legacy series value; the legacy partition's
                // children are cleared and not moved to it.
                strightPartition.GutterPartitionSeria = partitionSeria.GutterPartitionSeria;
                config.Children.Remove(partitionSeria);
                partitionSeria.Children.Clear();
            }

            if (coverSeria != null)
            {
                strightSegment.GutterCoverSeria = coverSeria.GutterCoverSeria;
                config.Children.Remove(coverSeria);
                children.AddRange(coverSeria.Children);
                coverSeria.Children.Clear();
            }

            foreach (var child in children)
            {
                strightSegment.Children.Add(child);
            }

            // The segment is added before the partition, and only after all three legacy items
            // have been removed from config.Children.
            config.Children.Add(strightSegment);
            config.Children.Add(strightPartition);
        }

        #endregion

        #region Public: Instance properties

        /// <summary>
        /// Fixed priority of 0 reported through IDbConverter.
        /// </summary>
        public int PriorityLevel => 0;

        #endregion
    }
}
