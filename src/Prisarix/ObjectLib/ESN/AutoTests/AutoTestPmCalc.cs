/*
 * Checks that luminous intensity curves of lighting records are symmetric. Both public tests
 * follow the same path: confirm the file at the given path exists, create a data source from the
 * assembly holding DbElLighting, open the file, select every lighting record, run a per-record
 * check and post a success message, and close the source in a finally block. The per-record checks
 * read CurvePm.GetValueAtAngles(gamma, xOyAngle), where the first argument runs over 0 to 90 and
 * the second is a rotation angle, and compare pairs of values within a tolerance of 0.5 or 1.0.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static Prisarix.Data.AddIn;
using Prisarix.Data.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.AutoTest;
using Prisarix.Platform.Localization;
using Prisarix.Studio.AutoTest;

namespace Prisarix.ObjectLib.ESN.AutoTests;

[CwTestClass(Text = "Расчет точечным методом")]
public sealed class AutoTestPmCalc
{
    /// <summary>
    /// Проверка кривой силы света во всех плоскостях
    /// </summary>
    [CwTest]
    public void CheckSymmetricKcc([TestSourcePath("<TestBoxPath>",
                                                  ElsLocalizationDictionary.TestBoxPath,
                                                  ElsLocalizationDictionary.AutoTestCheckSymmetricKccDescription)]
                                  string path)
    {
        // The existence check runs before any source is created, so a missing file fails with
        // nothing left to close.
        Assert.True(File.Exists(path), string.Format(DataBaseLocalizationDictionary.FileNotFound.GetLocalizedString(), path));
        var source = DataBase.GetDataAssembly(typeof(DbElLighting).Assembly)
                             .CreateSource();
        Assert.IsNotNull(source, DataBaseLocalizationDictionary.SourceNotFound.GetLocalizedString());
        // The try block starts only after the null check, so the finally block never calls Close
        // on a missing source; Close still runs if Open, Select or an assertion throws.
        try
        {
            source.Open(path);
            // The predicate always returns true, so every lighting record in the file is selected.
            var lightings = source.Select<DbElLighting>(lighting => true);
            // An empty file fails here instead of passing with no curves checked.
            Assert.True(lightings.Length > 0, ElsLocalizationDictionary.CheckSymmetricKccNoElements.GetLocalizedString());
            foreach (var lighting in lightings)
            {
                CheckSymmetricKccForLighting(lighting);
                // The success message for a lighting is posted only after its check has returned.
                Assert.Message(new TestMessage(string.Format(ElsLocalizationDictionary
                                                                 .CheckSymmetricKccSuccessFormatOfLigting
                                                                 .GetLocalizedString(),
                                                             lighting.DbName),
                                               TestMessageType.Success));
            }
        }
        finally
        {
            source.Close();
        }
    }

    private void CheckSymmetricKccForLighting(DbElLighting lighting)
    {
        // One named record also gets a fixed reference check: its value at gamma 0 in plane 0 must
        // equal 166.0, with no tolerance passed.
        if (lighting.DbName == "ARS/R 418 (595) - 1")
        {
            Assert.AreEqual(166.0, lighting.CurvePm.GetValueAtAngles(0, 0), ElsLocalizationDictionary.CheckSymmetricKccARS418_595_1MessageZeroOYm.GetLocalizedString());
        }

        // First pass: gamma from 0 to 90 in steps of 15, crossed with the four planes 0, 90, 180
        // and 270, which gives 28 pairs per lighting.
        var gammaList = new List<double>
                        {
                            0, 15, 30, 45, 60, 75, 90
                        };
        var xOyAngleList = new List<double>
                           {
                               0, 90, 180, 270
                           };
        //Перебор пар углов
        foreach (var xOyAngle in xOyAngleList)
        {
            foreach (var gamma in gammaList)
            {
                // Each plane is compared with the plane opposite it, within 0.5. Example: gamma 30
                // in plane 90 against gamma 30 in plane 270. For plane 270 the second angle passed
                // is 450, so GetValueAtAngles is called with a value above 360.
                Assert.AreEqual(lighting.CurvePm
                                        .GetValueAtAngles(gamma, xOyAngle),
                                lighting.CurvePm
                                        .GetValueAtAngles(gamma,
                                                          180 + xOyAngle),
                                0.5,
                                string.Format(ElsLocalizationDictionary.CheckSymmetricKccMessageLambda.GetLocalizedString(),
                                              lighting.DbName,
                                              gamma.ToInvariantString(),
                                              xOyAngle));
            }
        }

        // Second pass: gamma 0 is left out, and the planes are the intermediate angles 10, 15, 30
        // and 45.
        var gammaListOther = new List<double>
                             {
                                 15, 30, 45, 60, 75, 90
                             };
        var xOyAngleListOther = new List<double>
                                {
                                    10, 15, 30, 45
                                };
        //Перебор пар углов
        foreach (var xOyAngle in xOyAngleListOther)
        {
            foreach (var gamma in gammaListOther)
            {
                // kcc1, the value in plane xOyAngle, must match the value in its mirror plane 180
                // − xOyAngle. Example: xOyAngle 30 is compared with plane 150.
                var kcc1 = lighting.CurvePm
                                   .GetValueAtAngles(gamma, xOyAngle);
                Assert.AreEqual(kcc1,
                                lighting.CurvePm
                                        .GetValueAtAngles(gamma,
                                                          180 - xOyAngle),
                                0.5,
                                string.Format(ElsLocalizationDictionary.CheckSymmetricKccMessageXOYm.GetLocalizedString(),
                                              lighting.DbName,
                                              gamma.ToInvariantString(),
                                              xOyAngle));
                // kcc2, the value in plane 360 − xOyAngle, must match plane 180 + xOyAngle.
                // Example: xOyAngle 30 compares plane 330 with plane 210.
                var kcc2 = lighting.CurvePm
                                   .GetValueAtAngles(gamma, 360 - xOyAngle);
                Assert.AreEqual(kcc2,
                                lighting.CurvePm
                                        .GetValueAtAngles(gamma,
                                                          180 + xOyAngle),
                                0.5,
                                string.Format(ElsLocalizationDictionary.CheckSymmetricKccMessage5xOY.GetLocalizedString(),
                                              lighting.DbName,
                                              gamma.ToInvariantString(),
                                              xOyAngle));
                // kcc1 against kcc2 ties the two mirrored pairs together, so the four planes 30,
                // 150, 210 and 330 must agree. Each comparison has its own 0.5 tolerance, so the
                // spread across all four can exceed 0.5.
                Assert.AreEqual(kcc1,
                                kcc2,
                                0.5,
                                string.Format(ElsLocalizationDictionary.CheckSymmetricKccMessage5xOY2.GetLocalizedString(),
                                              lighting.DbName,
                                              gamma.ToInvariantString(),
                                              xOyAngle));
            }
        }
    }

    /// <summary>
    /// Проверка вдоль оси 0 силы света в верхней полуплоскости
    /// независимо от угла поворота вокруг оси 0 
    /// светильника(кривые одинаковы в верхней полуплоскости)
    /// </summary>
    [CwTest]
    public void CheckHorizontalSymmetricKcc([TestSourcePath("<TestBoxPath>",
                                                            ElsLocalizationDictionary.TestBoxPath,
                                                            ElsLocalizationDictionary.AutoTestCheckHorizontalSymmetricKccDescription)]
                                            string path)
    {
        // The setup, record selection and cleanup match CheckSymmetricKcc; only the per-record
        // check differs.
        Assert.True(File.Exists(path), string.Format(DataBaseLocalizationDictionary.FileNotFound.GetLocalizedString(), path));
        var source = DataBase.GetDataAssembly(typeof(DbElLighting).Assembly)
                             .CreateSource();
        Assert.IsNotNull(source, DataBaseLocalizationDictionary.SourceNotFound.GetLocalizedString());
        try
        {
            source.Open(path);
            var lightings = source.Select<DbElLighting>(lighting => true);
            Assert.True(lightings.Length > 0, ElsLocalizationDictionary.CheckSymmetricKccNoElements.GetLocalizedString());
            foreach (var lighting in lightings)
            {
                CheckHorizontalSymmetricKccForLighting(lighting);
                Assert.Message(new TestMessage(string.Format(ElsLocalizationDictionary
                                                                 .CheckSymmetricKccSuccessFormatOfLigting
                                                                 .GetLocalizedString(),
                                                             lighting.DbName),
                                               TestMessageType.Success));
            }
        }
        finally
        {
            source.Close();
        }
    }

    /// <summary>
    /// Requires a curve that is the same in every plane for a given gamma. The plane-0 value is the
    /// reference, and the tolerance is 1.0, wider than the 0.5 used in the first test.
    /// </summary>
    private void CheckHorizontalSymmetricKccForLighting(DbElLighting lighting)
    {
        var gammaList = new List<double>
                        {
                            0, 15, 30, 45, 60, 75, 90
                        };
        foreach (var gammaElement in gammaList)
        {
            var kcc0 = lighting.CurvePm
                               .GetValueAtAngles(gammaElement, 0);
            // The 90 and 270 comparisons report through the Lambda message and the 180 comparison
            // through the Zero message. All three are formatted with the record name, gamma and
            // the angle compared.
            Assert.AreEqual(kcc0,
                            lighting.CurvePm
                                    .GetValueAtAngles(gammaElement,
                                                      90),
                            delta: 1.0,
                            string.Format(ElsLocalizationDictionary.CheckSymmetricKccMessageLambda.GetLocalizedString(),
                                          lighting.DbName,
                                          gammaElement.ToInvariantString(),
                                          90));

            Assert.AreEqual(kcc0,
                            lighting.CurvePm
                                    .GetValueAtAngles(gammaElement,
                                                      180),
                            delta: 1.0,
                            string.Format(ElsLocalizationDictionary.CheckHorizontalSymmetricKccMessageZero.GetLocalizedString(),
                                          lighting.DbName,
                                          gammaElement.ToInvariantString(),
                                          180));
            
            Assert.AreEqual(kcc0,
                            lighting.CurvePm
                                    .GetValueAtAngles(gammaElement,
                                                      270),
                            delta: 1.0,
                            string.Format(ElsLocalizationDictionary.CheckSymmetricKccMessageLambda.GetLocalizedString(),
                                          lighting.DbName,
                                          gammaElement.ToInvariantString(),
                                          270));
        }

        // The second pass leaves out gamma 0 and checks 15 planes spread around the full circle,
        // including intermediate angles such as 10, 135 and 350. That gives 6 × 15 = 90
        // comparisons per lighting.
        var gammaListOther = new List<double>
                             {
                                 15, 30, 45, 60, 75, 90
                             };
        var xOyAngleListOther = new List<double>
                                {
                                    10, 45, 80, 90, 100, 135, 170,
                                    180, 190, 225, 260, 270, 280, 315, 350
                                };
        //Перебор пар углов в верхней полуплоскости
        foreach (var gamma in gammaListOther)
        {
            // The plane-0 value is read once per gamma and reused as the reference for all 15
            // planes. Example: at gamma 45, planes 10 through 350 must each lie within 1.0 of the
            // value in plane 0.
            var kcc1 = lighting.CurvePm
                               .GetValueAtAngles(gamma, 0);
            foreach (var xOyAngle in xOyAngleListOther)
            {
                Assert.AreEqual(kcc1,
                                lighting.CurvePm
                                        .GetValueAtAngles(gamma, xOyAngle),
                                delta: 1.0,
                                string.Format(ElsLocalizationDictionary.CheckHorizontalSymmetricKccMessageXOY.GetLocalizedString(),
                                              lighting.DbName,
                                              gamma.ToInvariantString(),
                                              xOyAngle));
            }
        }
    }
}
