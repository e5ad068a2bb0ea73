/*
 * Attaches gutter fittings (ScsGcFitting children) to vertical canal level ends, to corks and to
 * fittings where several gutter canals meet, and turns a placed fitting into the database items it
 * needs. Each attach method first collects the object's existing ScsGcFitting children as a pool.
 * GetFitting reuses pooled fittings in order, and a finally block deletes whatever is left, so
 * every call rebuilds the set of children even when it returns early. AttachGutterFitting groups
 * gutters into height levels (LevelGutterData) and per-canal branches (GutterBranch), then
 * AttachGuttersOnLevel places an angle, tee or cross for each level. GetFittingDbObjects
 * dispatches on the fitting type to the Link* helpers, which read the gutter's configuration flags
 * and return the fitting element, cover, utilities and accessories, some falling back to another
 * fitting kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.SCS
{
	using Prisarix.Acad;
	using Prisarix.Acad.Net;
	using Prisarix.CAE.Db;
	using Prisarix.CAE.Db.DbMaterialSet;
	using Prisarix.CAE.Model.BoM;
	using Prisarix.Extensions;
	using Prisarix.ObjectLib.WireCommon.Canals;
	using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
	using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal;
	using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
	using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
	using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
	using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
	using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
	using Prisarix.SCS.DbObjects;
	using Prisarix.Studio;
	using Prisarix.Studio.Utils;
	using Prisarix.Utils;
	using Prisarix.Utils.Point3d;

	/// <summary>
	///  Класс для автоматической привязки каналов лотка.
	/// </summary>
	[Component]
	public sealed partial class GcAutoLinker : IGcAutoLinker
	{
		/// <summary>
		/// The net service finds the joint object of a cork; the application information decides
		/// whether fire-proof marking is checked at all.
		/// </summary>
		private readonly IAcadNetService _acadNetService;
		private readonly IApplicationInformation _applicationInformation;

		/// <inheritdoc />
		public GcAutoLinker(IAcadNetService acadNetService, IApplicationInformation applicationInformation)
		{
			Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
			Guard.ThrowIf.Argument.IsNull(acadNetService, nameof(acadNetService));
			_acadNetService = acadNetService;
			_applicationInformation = applicationInformation;
		}

		/// <inheritdoc />
		public void InstallGutterOverfallCouplers(FtVertCanalData vertData)
		{
			// The trace's current fittings form the reuse pool: GetFitting takes from its head,
			// and the finally block deletes the rest, even on the early return below or on an
			// exception.
			var oldFittings = vertData.Trace.GetChildren<ScsGcFitting>();
			try
			{
				foreach (var level in vertData.Levels)
				{
					// Only gutter levels that end in an angle fitting get fittings; every other
					// level is skipped.
					if (level.LevelCanalType != ScsCanalTypeEnum.GUTTER || level.FittingType != ScsFittingTypeEnum.ANGLE)
					{
						continue;
					}

					ScsGutterFittingTypeEnum gType;
					// IsDown is tested first, so a level flagged both down and up gets ANGLE_INN;
					// a level with neither flag gets nothing.
					if (level.IsDown)
					{
						gType = ScsGutterFittingTypeEnum.ANGLE_INN;
					}
					else if (level.IsUp)
					{
						gType = ScsGutterFittingTypeEnum.ANGLE90;
					}
					else
					{
						continue;
					}

					// Unlike the checks above, this leaves the whole method, so later levels are
					// not processed; the finally block still deletes the unused pool.
					if (!(level.VertCanal is ScsGutterCanal gEndCanal))
					{
						return;
					}

					// One fitting per gutter of the end canal, skipping entries without a gutter
					// item or without a mount system kit; each takes the next pooled fitting.
					foreach (var levelEndGutter in gEndCanal.Db.Gutters)
					{
						if (levelEndGutter.Gutter == null)
						{
							continue;
						}

						if (!(levelEndGutter.Kit is DbGcMountSystem gSystem))
						{
							continue;
						}

						var fitting = GetFitting(vertData.Trace, oldFittings);
						fitting.FittingType = gType;
						fitting.DbMsId = gSystem.DbId;
						fitting.GutterLabel = levelEndGutter.Label;
						SetIsFireFitting(fitting, level.OutCanals, levelEndGutter.Label);
						fitting.GenerateTitleName();
						fitting.Modify();
					}
				}
			}
			finally
			{
				RemoveOldFittings(oldFittings);
			}
		}

		/// <summary>
		/// The flag is reset first because GetFitting may hand back a reused fitting that still
		/// carries an old value. It becomes true only in the ELECTRIC application type, and only
		/// when some out canal has a fire-proof space item whose SpaceLabel equals the gutter
		/// label.
		/// </summary>
		private void SetIsFireFitting(ScsGcFitting fitting, List<IScsCanal> levelOutCanals, string gutterLabel)
		{
			fitting.IsFireProof = false;
			if (_applicationInformation.ApplicationType != ApplicationTypeEnum.ELECTRIC)
			{
				return;
			}

			if (levelOutCanals.Any(canal => canal.GetSpaceItemsWithFireProof().Any(space => space.SpaceLabel == gutterLabel)))
			{
				fitting.IsFireProof = true;
			}
		}

		/// <inheritdoc />
		public void AttachGutterCorks(ScsGcCork cork)
		{
			// Pool of the cork's existing fittings; any return inside the try deletes all of them,
			// so a cork that is not joined to exactly one gutter canal loses its fittings.
			var oldFittings = cork.GetChildren<ScsGcFitting>();
			try
			{
				var jObj = _acadNetService.GetMainObjectJoint(cork);
				if (jObj == null)
				{
					return;
				}

				var jCanals = ScsCanalAutoLink.GetJointCanals(jObj);
				// Only a joint with exactly one canal is treated as a gutter end that can take a
				// cork.
				if (jCanals.Count != 1)
				{
					return;
				}

				if (!(jCanals[0] is ScsGutterCanal gEndCanal))
				{
					return;
				}

				var gsConstructionCanal = gEndCanal.Db;
				if (gsConstructionCanal == null)
				{
					return;
				}

				foreach (var gutter in gsConstructionCanal.Gutters)
				{
					if (gutter.Gutter == null)
					{
						continue;
					}

					if (!(gutter.Kit is DbGcMountSystem gSystem))
					{
						continue;
					}

					var fitting = GetFitting(cork, oldFittings);
					fitting.FittingType = ScsGutterFittingTypeEnum.CORK;
					fitting.DbMsId = gSystem.DbId;
					fitting.GutterLabel = gutter.Label;
					// The fire check looks only at the single canal the cork closes.
					SetIsFireFitting(fitting, new List<IScsCanal> { gEndCanal }, gutter.Label);
					fitting.GenerateTitleName();
					// DbId is overwritten only when the gutter's fittings define a cork; otherwise
					// the fitting keeps the DbId it already had.
					if (gutter.GutterFittings.DbCork != null)
					{
						fitting.DbId = gutter.GutterFittings.DbCork.DbId;
					}

					fitting.Modify();
				}
			}
			finally
			{
				RemoveOldFittings(oldFittings);
			}
		}

		/// <inheritdoc />
		public void AttachGutterFitting(FittingData fData)
		{
			// Pool of existing fittings under the fitting object; every level below draws from
			// this one pool.
			var oldFittings = fData.Fitting.GetChildren<ScsGcFitting>();
			try
			{
				var arms = fData.GetArms(ScsCanalTypeEnum.GUTTER);
				// With fewer than two gutter arms there is nothing to join, and the finally block
				// removes all old fittings.
				if (arms.Count <= 1)
				{
					return;
				}

				var levels = new List<LevelGutterData>();
				foreach (var arm in arms)
				{
					// The cast relies on every arm returned for GUTTER having a ScsGutterCanal as
					// its canal.
					var gsConstructionCanal = ((ScsGutterCanal)arm.Canal).Db;
					var gBaseH = arm.Trace.Height;
					foreach (var gutter in gsConstructionCanal.Gutters)
					{
						if (!(gutter.Parent is DbGcSystemPlain gdPlain))
						{
							continue;
						}

						// A gutter's level height is the arm trace height plus its knot level
						// height, if it has one. Example: trace 2400 and knot 150 give 2550; a
						// gutter at 2560 on another arm joins that level (difference 10 < 30), one
						// at 2600 starts a new level.
						var gKnotLevel = gdPlain.KnotLevel;
						var gLevelH = gBaseH;
						if (gKnotLevel != null)
						{
							gLevelH = gBaseH + gKnotLevel.Height;
						}

						// GetLevel runs before the null-gutter check, so a level can be created
						// with no branches; AttachGuttersOnLevel skips it because its branch count
						// is below 2.
						var level = LevelGutterData.GetLevel(levels, gLevelH);
						if (gutter.Gutter != null)
						{
							// AddArm groups by the arm's canal, so gutters of the same canal on
							// one level share a branch.
							level.AddArm(gutter, arm);
						}
					}
				}

				// Each level is attached separately; together they consume pooled fittings in
				// level order.
				foreach (var level in levels)
				{
					AttachGuttersOnLevel(fData, level, oldFittings);
				}
			}
			finally
			{
				RemoveOldFittings(oldFittings);
			}
		}

		/// <inheritdoc />
		public IEnumerable<IDbSpecificationObject> GetFittingDbObjects(ScsGcFitting scsGcFitting, DbGcMountSystem ms)
		{
			Guard.ThrowIf.Argument.IsNull(scsGcFitting, nameof(scsGcFitting));
			var res = new List<IDbSpecificationObject>();
			// The result is empty when the mount system has no gutter with the fitting's label or
			// that gutter has no fittings set.
			var gutter = ms.GetGutter(scsGcFitting.GutterLabel);
			if (gutter?.GutterFittings == null)
			{
				return res;
			}

			// For a fitting inside a CUSTOM parent fitting, only one element carrying the
			// fitting's own DbId is returned; no configuration is consulted.
			var isCustom = scsGcFitting.ParentObject is ScsFitting fittingParent && fittingParent.FittingType == ScsFittingTypeEnum.CUSTOM;
			var net = scsGcFitting.Net;
			if (isCustom)
			{
				var dbFitting = new ScsGcFitting(net) { DbId = scsGcFitting.DbId };
				res.Add(dbFitting);
			}
			else
			{
				// Coupler and terminator types yield no items; any type not listed here throws
				// ArgumentOutOfRangeException.
				switch (scsGcFitting.FittingType)
				{
					case ScsGutterFittingTypeEnum.COUPLER:
					case ScsGutterFittingTypeEnum.COUPLER90:
					case ScsGutterFittingTypeEnum.MIDDLE_TERMINATOR:
					case ScsGutterFittingTypeEnum.MIDDLE_TERMINATOR90:
					case ScsGutterFittingTypeEnum.START_TERMINATOR:
						// ничего
						break;
					case ScsGutterFittingTypeEnum.ANGLE:
						res.AddRange(LinkBend(scsGcFitting, gutter));
						break;
					case ScsGutterFittingTypeEnum.ANGLE_INN:
						res.AddRange(LinkVerticalInnerBend(net, gutter));
						break;
					case ScsGutterFittingTypeEnum.TRIPLET:
						res.AddRange(LinkTripleU(scsGcFitting, gutter));
						break;
					case ScsGutterFittingTypeEnum.CROSS:
						res.AddRange(LinkCrossU(scsGcFitting, gutter));
						break;
					case ScsGutterFittingTypeEnum.ANGLE90:
						res.AddRange(LinkVerticalOuterBend(net, gutter));
						break;
					case ScsGutterFittingTypeEnum.CORK:
						res.AddRange(LinkCork(net, gutter));
						break;
					case ScsGutterFittingTypeEnum.ANGLE_UNIVERSAL:
						res.AddRange(LinkVerticalUniverseBend(net, gutter));
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}

			return res;
		}

		private void AttachGuttersOnLevel(FittingData fData, LevelGutterData level, List<ScsGcFitting> oldFittings)
		{
			// Two branches give angle fittings; three or four give one tee or cross; any other
			// count gives no fitting for this level.
			if (level.Branches.Count < 2 || level.Branches.Count > 4)
			{
				return;
			}

			if (level.Branches.Count == 2)
			{
				AttachGutterPlainAngle(fData, level, oldFittings);
				return;
			}

			// Находим наиболее высоко расположенный лоток.
			DbGcSystemGutter mainGutter = null;
			// Составляем список всех лотков.
			var allGutters = new List<DbGcSystemGutter>();
			foreach (var branch in level.Branches)
			{
				// A tee or cross needs exactly one gutter per branch; one branch with more or
				// fewer aborts the whole level.
				if (branch.Gutters.Count != 1)
				{
					return;
				}

				// The main gutter is the one with the largest GutterDepth; with strict comparison
				// the earlier branch wins ties, e.g. depths 50, 80, 80 pick the second branch.
				// Gutter is never null here, since AddArm only receives gutters that have one.
				if (mainGutter == null)
				{
					mainGutter = branch.Gutters[0];
				}
				else if (mainGutter.Gutter.GutterDepth < branch.Gutters[0].Gutter.GutterDepth)
				{
					mainGutter = branch.Gutters[0];
				}

				allGutters.AddRange(branch.Gutters);
			}

			// The main gutter's mount system is used for the whole tee or cross; without one
			// nothing is placed.
			if (!(mainGutter?.Kit is DbGcMountSystem ms))
			{
				return;
			}

			var sizes = new FittingArmSizes();
			// Arm sizes are derived from all gutters of the level; GetTriple, GetCross and
			// GetTripleCover later match catalogue items against their MaxD, MaxW, MinD and MinW.
			if (!sizes.FillGutterSizes(allGutters))
			{
				// если длин нет, то тоже ничего не делаем
				return;
			}

			// Соединение
			var fitting = GetFitting(fData.Fitting, oldFittings);
			fitting.FittingType = ScsGutterFittingTypeEnum.TRIPLET;
			// With one gutter per branch this count equals the branch count: 3 gives TRIPLET, 4
			// gives CROSS.
			if (allGutters.Count == 4)
			{
				// если веток четыре, то это крест
				fitting.FittingType = ScsGutterFittingTypeEnum.CROSS;
			}

			fitting.DbMsId = ms.DbId;
			fitting.GutterLabel = mainGutter.Label;
			var levelOutCanals = level.Branches.Select(branch => branch.Arm.Canal).ToList();
			SetIsFireFitting(fitting, levelOutCanals, mainGutter.Label);
			// The sizes are stored on the fitting so that GetFittingDbObjects can pick a matching
			// tee or cross later.
			fitting.ArmsSizes = sizes;
			fitting.GenerateTitleName();
			fitting.Modify();
		}

		private void AttachGutterPlainAngle(FittingData fData, LevelGutterData level, List<ScsGcFitting> oldFittings)
		{
			// Both branches must hold the same number of gutters; one ANGLE fitting is then placed
			// per gutter of the first branch, using that gutter's label and system.
			var branch1 = level.Branches[0];
			var branch2 = level.Branches[1];
			if (branch1.Gutters.Count != branch2.Gutters.Count)
			{
				return;
			}

			// Определяем угол между ветками.
			Point3d direction1 = branch1.Arm.Direction;
			// A zero-length direction (within 1e-5) gives no defined angle, so the pair is
			// skipped.
			if (direction1.Length().EqualsWithEpsilon(0d, 1e-05))
			{
				// если длина нулевая, не обрабатываем
				return;
			}

			Point3d direction2 = branch2.Arm.Direction;
			if (direction2.Length().EqualsWithEpsilon(0d, 1e-05))
			{
				// если длина нулевая, не обрабатываем
				return;
			}

			// The angle must map to a known bend type, else no fitting; the same angle is stored
			// and classified again in LinkBend.
			var angle = Prisarix.Utils.MathUtils.AngleBetweenVectors(branch1.Arm.Direction, branch2.Arm.Direction);
			if (!ScsCanalAutoLink.GetBendType(angle, out _))
			{
				return;
			}

			var levelOutCanals = level.Branches.Select(branch => branch.Arm.Canal).ToList();

			foreach (var gdKit in branch1.Gutters)
			{
				if (!(gdKit.Kit is DbGcMountSystem ms))
				{
					continue;
				}

				var fitting = GetFitting(fData.Fitting, oldFittings);
				fitting.FittingType = ScsGutterFittingTypeEnum.ANGLE;
				fitting.DbMsId = ms.DbId;
				fitting.GutterLabel = gdKit.Label;
				SetIsFireFitting(fitting, levelOutCanals, gdKit.Label);
				fitting.Angle = angle;
				fitting.GenerateTitleName();
				fitting.Modify();
			}
		}

		/// <inheritdoc />
		public void RemoveOldFittings(List<ScsGcFitting> oldFittings)
		{
			// Called from the finally blocks with the pool left after GetFitting has taken the
			// reused fittings out.
			foreach (var oldFitting in oldFittings)
			{
				oldFitting.Delete();
			}
		}

		/// <summary>
		/// Reuses the first pooled fitting and removes it from the pool so it is neither handed out
		/// twice nor deleted; once the pool is empty a new fitting is created under the given
		/// object. Example: a pool of 3 and a level needing 2 fittings leaves 1 to delete.
		/// </summary>
		private static ScsGcFitting GetFitting(IAcadObject scsFitting, List<ScsGcFitting> oldFittings)
		{
			if (oldFittings.Count > 0)
			{
				var fitting = oldFittings[0];
				oldFittings.RemoveAt(0);
				return fitting;
			}

			return ScsCanalAutoLink.CreateNewFitting<ScsGcFitting>(scsFitting);
		}

		/// <summary>
		/// Picks a U-type tee matched by sizes, with its utilities, accessories and, for an
		/// uncovered tee, a cover; otherwise falls back to LinkTripleY.
		/// </summary>
		private static IEnumerable<IDbSpecificationObject> LinkTripleU(ScsGcFitting scsGcFitting, DbGcSystemGutter gutter)
		{
			var res = new List<IDbSpecificationObject>();
			if (gutter.Configuration == null)
			{
				return res;
			}

			var isYType = false;
			// A Y-type size layout uses the Y tee whenever one is configured and present,
			// bypassing the U tee.
			if (scsGcFitting.ArmsSizes.IsYType)
			{
				if (gutter.Configuration.TripleY.IsUse && gutter.GutterFittings.DbTripleY != null)
				{
					isYType = true;
				}
			}

			if (gutter.Configuration.TripleU.IsUse && !isYType && gutter.Configuration.TripleU.IsEnabled)
			{
				var dbFitting = GetTriple(scsGcFitting.ArmsSizes, gutter.GutterFittings.DbTriplesU);
				if (dbFitting != null)
				{
					var dbFittingElement = new ScsGcFitting(scsGcFitting.Net) { DbId = dbFitting.DbId };
					res.Add(dbFittingElement);
					res.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.TripleU, 1));
					res.AddRange(GcMsAccesoryWrp.GetAccesssories(scsGcFitting.Net, gutter.GutterFittings.DbTripleUAcessories, 1));
					if (!dbFitting.IsCovered)
					{
						var dbCover = GetTripleCover(scsGcFitting.ArmsSizes, gutter.GutterFittings.DbTripleUCovers);
						if (dbCover != null)
						{
							var coverElement = new ScsGcCoverUnit(scsGcFitting.Net) { DbId = dbCover.DbId };
							res.Add(coverElement);
						}
					}

					return res;
				}
			}

			// Reached when Y is preferred, the U tee is unused or disabled, or no U tee matches
			// the sizes.
			res.AddRange(LinkTripleY(scsGcFitting.Net, gutter));
			return res;
		}

		/// <summary>
		/// A disabled Y tee yields nothing. When enabled but not in use, utilities and accessories
		/// are still returned without a fitting element; the other Link* helpers follow this
		/// pattern.
		/// </summary>
		private static IEnumerable<IDbSpecificationObject> LinkTripleY(IAcadNet net, DbGcSystemGutter gutter)
		{
			var res = new List<IDbSpecificationObject>();
			if (gutter.Configuration == null)
			{
				return res;
			}

			if (!gutter.Configuration.TripleY.IsEnabled)
			{
				return res;
			}

			if (gutter.Configuration.TripleY.IsUse && gutter.GutterFittings.DbTripleY != null)
			{
				var dbFittingElement = new ScsGcFitting(net) { DbId = gutter.GutterFittings.DbTripleY.DbId };
				res.Add(dbFittingElement);
				if (!gutter.GutterFittings.DbTripleY.IsCovered && gutter.GutterFittings.DbTripleYCover != null)
				{
					var coverElement = new ScsGcCoverUnit(net) { DbId = gutter.GutterFittings.DbTripleYCover.DbId };
					res.Add(coverElement);
				}
			}

			res.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.TripleY, 1));
			res.AddRange(GcMsAccesoryWrp.GetAccesssories(net, gutter.GutterFittings.DbTripleYAcessories, 1));
			return res;
		}

		/// <summary>
		/// Same scheme as LinkTripleU for four-way joints, but with no Y preference: a sized U
		/// cross first, LinkCrossY otherwise.
		/// </summary>
		private static IEnumerable<IDbSpecificationObject> LinkCrossU(ScsGcFitting scsGcFitting, DbGcSystemGutter gutter)
		{
			var res = new List<IDbSpecificationObject>();
			if (gutter.Configuration == null)
			{
				return res;
			}

			if (gutter.Configuration.CrossU.IsUse && gutter.Configuration.CrossU.IsEnabled)
			{
				var dbFitting = GetCross(scsGcFitting.ArmsSizes, gutter.GutterFittings.DbCrossesU);
				if (dbFitting != null)
				{
					var dbFittingElement = new ScsGcFitting(scsGcFitting.Net) { DbId = dbFitting.DbId };
					res.Add(dbFittingElement);
					res.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.CrossU, 1));
					res.AddRange(GcMsAccesoryWrp.GetAccesssories(scsGcFitting.Net, gutter.GutterFittings.DbCrossUAcessories, 1));
					if (!dbFitting.IsCovered)
					{
						// Cross covers are matched with the same width rule as tee covers.
						var dbCover = GetTripleCover(scsGcFitting.ArmsSizes, gutter.GutterFittings.DbCrossUCovers);
						if (dbCover != null)
						{
							var coverElement = new ScsGcCoverUnit(scsGcFitting.Net) { DbId = dbCover.DbId };
							res.Add(coverElement);
						}
					}

					return res;
				}
			}

			res.AddRange(LinkCrossY(scsGcFitting.Net, gutter));
			return res;
		}

		private static IEnumerable<IDbSpecificationObject> LinkCrossY(IAcadNet net, DbGcSystemGutter gutter)
		{
			var res = new List<IDbSpecificationObject>();
			if (gutter.Configuration == null)
			{
				return res;
			}

			if (!gutter.Configuration.CrossY.IsEnabled)
			{
				return res;
			}

			if (gutter.Configuration.CrossY.IsUse && gutter.GutterFittings.DbCrosseY != null)
			{
				var dbFittingElement = new ScsGcFitting(net) { DbId = gutter.GutterFittings.DbCrosseY.DbId };
				res.Add(dbFittingElement);
				if (!gutter.GutterFittings.DbCrosseY.IsCovered && gutter.GutterFittings.DbCrossYCover != null)
				{
					var coverElement = new ScsGcCoverUnit(net) { DbId = gutter.GutterFittings.DbCrossYCover.DbId };
					res.Add(coverElement);
				}
			}

			res.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.CrossY, 1));
			res.AddRange(GcMsAccesoryWrp.GetAccesssories(net, gutter.GutterFittings.DbCrossYAcessories, 1));
			return res;
		}

		/// <summary>
		/// A main-branch height or width of -1 acts as a wildcard, while the out branch must match
		/// MinD and MinW exactly. An exact match returns at once; a wildcard match is kept, with
		/// the last one winning, and used only if no exact match exists. Example: sizes
		/// 80/200/60/100 skip-keep (-1, 200, 60, 100) but return a later (80, 200, 60, 100).
		/// </summary>
		private static DbScsGcFitting GetTriple(FittingArmSizes sizes, List<DbScsGcFitting> triples)
		{
			DbScsGcFitting wildcardFitting = null;
			foreach (var fitting in triples)
			{
				var usesWildcard = false;
				if (!fitting.HeightMainBranch.EqualsWithEpsilon(-1d, 1e-05))
				{
					if (!fitting.HeightMainBranch.EqualsWithEpsilon(sizes.MaxD, 1e-05))
					{
						continue;
					}
				}
				else
				{
					usesWildcard = true;
				}

				if (!fitting.WidthMainBranch.EqualsWithEpsilon(-1d, 1e-05))
				{
					if (!fitting.WidthMainBranch.EqualsWithEpsilon(sizes.MaxW, 1e-05))
					{
						continue;
					}
				}
				else
				{
					usesWildcard = true;
				}

				if (!fitting.HeightOutBranch.EqualsWithEpsilon(sizes.MinD, 1e-05) || !fitting.WidthOutBranch.EqualsWithEpsilon(sizes.MinW, 1e-05))
				{
					continue;
				}

				if (usesWildcard)
				{
					wildcardFitting = fitting;
				}
				else
				{
					return fitting;
				}
			}

			return wildcardFitting;
		}

		/// <summary>
		/// Returns the first cover whose first width is -1 or MaxW and whose second width is MinW;
		/// list order alone decides between wildcard and exact covers.
		/// </summary>
		private static DbScsGcCoverUnit GetTripleCover(FittingArmSizes sizes, List<DbScsGcCoverUnit> covers)
		{
			foreach (var cover in covers)
			{
				if (cover.CoverWidth1.EqualsWithEpsilon(-1d, 1e-05) ||
				   cover.CoverWidth1.EqualsWithEpsilon(sizes.MaxW, 1e-05))
				{
					if (cover.CoverWidth2.EqualsWithEpsilon(sizes.MinW, 1e-05))
					{
						return cover;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Crosses have no wildcard: all four dimensions must match, and the first match in list
		/// order wins.
		/// </summary>
		private static DbScsGcFitting GetCross(FittingArmSizes sizes, List<DbScsGcFitting> crosses)
		{
			var res = crosses.FirstOrDefault(cross =>
				cross.Height1Branch.EqualsWithEpsilon(sizes.MaxD, 1e-05) &&
				cross.Width1Branch.EqualsWithEpsilon(sizes.MaxW, 1e-05) &&
				cross.Height2Branch.EqualsWithEpsilon(sizes.MinD, 1e-05) &&
				cross.Width2Branch.EqualsWithEpsilon(sizes.MinW, 1e-05));
			return res;
		}

		/// <summary>
		/// The stored angle is classified again. Fallbacks: 90 tries the 90 bend, then the 0–90
		/// bend; 60 tries 45, then 0–45, then 0–90; 45 tries 0–45, then 0–90; 30 uses 0–90. A
		/// fallback runs only on an empty result, so utilities or accessories alone, without an
		/// element, stop the chain.
		/// </summary>
		private static IEnumerable<IDbSpecificationObject> LinkBend(ScsGcFitting scsGcFitting, DbGcSystemGutter gutter)
		{
			if (!ScsCanalAutoLink.GetBendType(scsGcFitting.Angle, out var bendType))
			{
				return new List<IDbSpecificationObject>();
			}

			var res = new List<IDbSpecificationObject>();
			var net = scsGcFitting.Net;
			switch (bendType)
			{
				case ScsBendTypeEnum.A90:
					res = LinkBend90(net, gutter);
					return res.Any() ? res : LinkBendOptional(net, gutter);
				case ScsBendTypeEnum.A60_N:
					res = LinkBend45(net, gutter);
					if (res.Any())
					{
						return res;
					}

					res = LinkBend0To45(net, gutter);
					return res.Any() ? res : LinkBendOptional(net, gutter);
				case ScsBendTypeEnum.A45:
					res = LinkBend0To45(net, gutter);
					return res.Any() ? res : LinkBendOptional(net, gutter);
				case ScsBendTypeEnum.A30:
					return LinkBendOptional(net, gutter);
				default:
					return new List<IDbSpecificationObject>();
			}
		}

		/// <summary>
		/// Horizontal 90 bend: element and optional cover from the gutter's bend items, plus the
		/// HBend90 utilities and accessories.
		/// </summary>
		private static List<IDbSpecificationObject> LinkBend90(IAcadNet net, DbGcSystemGutter gutter)
		{
			var res = new List<IDbSpecificationObject>();
			if (gutter.Configuration == null)
			{
				return res;
			}

			if (!gutter.Configuration.HBend90.IsEnabled)
			{
				return res;
			}

			if (gutter.Configuration.HBend90.IsUse && gutter.GutterFittings.DbBend != null)
			{
				var dbFittingElement = new ScsGcFitting(net) { DbId = gutter.GutterFittings.DbBend.DbId };
				res.Add(dbFittingElement);
				if (!gutter.GutterFittings.DbBend.IsCovered && gutter.GutterFittings.DbBendCover != null)
				{
					var coverElement = new ScsGcCoverUnit(net) { DbId = gutter.GutterFittings.DbBendCover.DbId };
					res.Add(coverElement);
				}
			}

			res.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.HBend90, 1));
			res.AddRange(GcMsAccesoryWrp.GetAccesssories(net, gutter.GutterFittings.DbBendAcessories, 1));
			return res;
		}

		/// <summary>
		/// Same scheme as LinkBend90 for the fixed 45 bend items.
		/// </summary>
		private static List<IDbSpecificationObject> LinkBend45(IAcadNet net, DbGcSystemGutter gutter)
		{
			var res = new List<IDbSpecificationObject>();
			if (gutter.Configuration == null)
			{
				return res;
			}

			if (!gutter.Configuration.HBend45.IsEnabled)
			{
				return res;
			}

			if (gutter.Configuration.HBend45.IsUse && gutter.GutterFittings.DbBendAngle45 != null)
			{
				var dbFittingElement = new ScsGcFitting(net) { DbId = gutter.GutterFittings.DbBendAngle45.DbId };
				res.Add(dbFittingElement);
				if (!gutter.GutterFittings.DbBendAngle45.IsCovered && gutter.GutterFittings.DbBendCoverAngle45 != null)
				{
					var coverElement = new ScsGcCoverUnit(net) { DbId = gutter.GutterFittings.DbBendCoverAngle45.DbId };
					res.Add(coverElement);
				}
			}

			res.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.HBend45, 1));
			res.AddRange(GcMsAccesoryWrp.GetAccesssories(net, gutter.GutterFittings.DbBendAngle45Acessories, 1));
			return res;
		}

		/// <summary>
		/// Same scheme for the adjustable 0–45 bend items.
		/// </summary>
		private static List<IDbSpecificationObject> LinkBend0To45(IAcadNet net, DbGcSystemGutter gutter)
		{
			var res = new List<IDbSpecificationObject>();
			if (gutter.Configuration == null)
			{
				return res;
			}

			if (!gutter.Configuration.HBend0To45.IsEnabled)
			{
				return res;
			}

			if (gutter.Configuration.HBend0To45.IsUse && gutter.GutterFittings.DbBendOptional45 != null)
			{
				var dbFittingElement = new ScsGcFitting(net) { DbId = gutter.GutterFittings.DbBendOptional45.DbId };
				res.Add(dbFittingElement);
				if (!gutter.GutterFittings.DbBendOptional45.IsCovered && gutter.GutterFittings.DbBendCoverOptional45 != null)
				{
					var coverElement = new ScsGcCoverUnit(net) { DbId = gutter.GutterFittings.DbBendCoverOptional45.DbId };
					res.Add(coverElement);
				}
			}

			res.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.HBend0To45, 1));
			res.AddRange(GcMsAccesoryWrp.GetAccesssories(net, gutter.GutterFittings.DbBendOptional45Acessories, 1));
			return res;
		}

		/// <summary>
		/// Same scheme for the adjustable 0–90 bend, the last fallback in LinkBend.
		/// </summary>
		private static IEnumerable<IDbSpecificationObject> LinkBendOptional(IAcadNet net, DbGcSystemGutter gutter)
		{
			var res = new List<IDbSpecificationObject>();
			if (gutter.Configuration == null)
			{
				return res;
			}

			if (!gutter.Configuration.HBend0To90.IsEnabled)
			{
				return res;
			}

			if (gutter.Configuration.HBend0To90.IsUse && gutter.GutterFittings.DbBendOptional != null)
			{
				var dbFittingElement = new ScsGcFitting(net) { DbId = gutter.GutterFittings.DbBendOptional.DbId };
				res.Add(dbFittingElement);
				if (!gutter.GutterFittings.DbBendOptional.IsCovered && gutter.GutterFittings.DbBendCoverOptional != null)
				{
					var coverElement = new ScsGcCoverUnit(net) { DbId = gutter.GutterFittings.DbBendCoverOptional.DbId };
					res.Add(coverElement);
				}
			}

			res.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.HBend0To90, 1));
			res.AddRange(GcMsAccesoryWrp.GetAccesssories(net, gutter.GutterFittings.DbBendOptionalAcessories, 1));
			return res;
		}

		private static IEnumerable<IDbSpecificationObject> LinkVerticalInnerBend(IAcadNet net, DbGcSystemGutter gutter)
		{
			var res = new List<IDbSpecificationObject>();
			if (gutter.Configuration == null)
			{
				return res;
			}

			// IsEnabled is checked only when the inner 90 bend is in use and present; if not, an
			// in-use universal bend is returned instead, and with neither only the inner bend's
			// utilities and accessories are added.
			if (gutter.Configuration.VBendInner90.IsUse && gutter.GutterFittings.DbVBendInnerAngle90 != null)
			{
				if (!gutter.Configuration.VBendInner90.IsEnabled)
				{
					return res;
				}

				var dbFittingElement = new ScsGcFitting(net) { DbId = gutter.GutterFittings.DbVBendInnerAngle90.DbId };
				res.Add(dbFittingElement);
				if (!gutter.GutterFittings.DbVBendInnerAngle90.IsCovered && gutter.GutterFittings.DbVBendInnerCoverAngle90 != null)
				{
					var coverElement = new ScsGcCoverUnit(net) { DbId = gutter.GutterFittings.DbVBendInnerCoverAngle90.DbId };
					res.Add(coverElement);
				}
			}
			else if (gutter.Configuration.VBendUniversal.IsUse && gutter.GutterFittings.DbVBendUniversal != null)
			{
				return LinkVerticalUniverseBend(net, gutter);
			}

			res.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.VBendInner90, 1));
			res.AddRange(GcMsAccesoryWrp.GetAccesssories(net, gutter.GutterFittings.DbVBendInnerAngle90Acessories, 1));
			return res;
		}

		private static IEnumerable<IDbSpecificationObject> LinkVerticalOuterBend(IAcadNet net, DbGcSystemGutter gutter)
		{
			var res = new List<IDbSpecificationObject>();
			if (gutter.Configuration == null)
			{
				return res;
			}

			// Same order as the inner bend: outer 90 bend first, universal bend next, else only
			// outer utilities and accessories.
			if (gutter.Configuration.VBendOuter90.IsUse && gutter.GutterFittings.DbVBendOuterAngle90 != null)
			{
				if (!gutter.Configuration.VBendOuter90.IsEnabled)
				{
					return res;
				}

				var dbFittingElement = new ScsGcFitting(net) { DbId = gutter.GutterFittings.DbVBendOuterAngle90.DbId };
				res.Add(dbFittingElement);
				if (!gutter.GutterFittings.DbVBendOuterAngle90.IsCovered && gutter.GutterFittings.DbVBendOuterCoverAngle90 != null)
				{
					var coverElement = new ScsGcCoverUnit(net) { DbId = gutter.GutterFittings.DbVBendOuterCoverAngle90.DbId };
					res.Add(coverElement);
				}
			}
			else if (gutter.Configuration.VBendUniversal.IsUse && gutter.GutterFittings.DbVBendUniversal != null)
			{
				return LinkVerticalUniverseBend(net, gutter);
			}

			res.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.VBendOuter90, 1));
			res.AddRange(GcMsAccesoryWrp.GetAccesssories(net, gutter.GutterFittings.DbVBendOuterAngle90Acessories, 1));
			return res;
		}

		/// <summary>
		/// The universal vertical bend has no cover item; only the element, utilities and
		/// accessories are returned.
		/// </summary>
		private static IEnumerable<IDbSpecificationObject> LinkVerticalUniverseBend(IAcadNet net, DbGcSystemGutter gutter)
		{
			var res = new List<IDbSpecificationObject>();
			if (gutter.Configuration == null)
			{
				return res;
			}

			if (!gutter.Configuration.VBendUniversal.IsEnabled)
			{
				return res;
			}

			if (gutter.Configuration.VBendUniversal.IsUse && gutter.GutterFittings.DbVBendUniversal != null)
			{
				var dbFittingElement = new ScsGcFitting(net) { DbId = gutter.GutterFittings.DbVBendUniversal.DbId };
				res.Add(dbFittingElement);
			}

			res.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.VBendUniversal, 1));
			res.AddRange(GcMsAccesoryWrp.GetAccesssories(net, gutter.GutterFittings.DbVBendUniversalAcessories, 1));
			return res;
		}

		/// <summary>
		/// Cork items: the cork element when in use and present, plus its utilities and
		/// accessories; no cover is added.
		/// </summary>
		private static IEnumerable<IDbSpecificationObject> LinkCork(IAcadNet net, DbGcSystemGutter gutter)
		{
			var res = new List<IDbSpecificationObject>();
			if (gutter == null)
			{
				return res;
			}

			if (gutter.Configuration == null)
			{
				return res;
			}

			if (!gutter.Configuration.Cork.IsEnabled)
			{
				return res;
			}

			if (gutter.Configuration.Cork.IsUse && gutter.GutterFittings.DbCork != null)
			{
				var dbFittingElement = new ScsGcFitting(net) { DbId = gutter.GutterFittings.DbCork.DbId };
				res.Add(dbFittingElement);
			}

			res.AddRange(DbUtilityUnit.GetUtilities(gutter.Configuration.Cork, 1));
			res.AddRange(GcMsAccesoryWrp.GetAccesssories(net, gutter.GutterFittings.DbCorkAcessories, 1));
			return res;
		}
	}
}
