using System;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// Указывает, где находится уровень чертежа относительно основного чертежа: начало координат, поворот и
/// число единиц основного чертежа в одном миллиметре.
/// </summary>
public readonly record struct PlanTransform(
    double BaseX,
    double BaseY,
    double Rotation,
    double UnitsPerMm)
{
    /// <summary>
    /// Положение в начале координат с единичным масштабом.
    /// </summary>
    public static PlanTransform AtOrigin => new(0, 0, 0, 1);

    /// <summary>
    /// Положение, записанное в чертеж.
    /// </summary>
    public static PlanTransform Of(DbSpatialPlan plan)
    {
        Guard.ThrowIf.Argument.IsNull(plan);
        return new PlanTransform(plan.BaseX, plan.BaseY, plan.Rotation, plan.UnitsPerMm);
    }

    /// <summary>
    /// Записывает положение в чертеж.
    /// </summary>
    public void WriteTo(DbSpatialPlan plan)
    {
        Guard.ThrowIf.Argument.IsNull(plan);
        plan.BaseX = BaseX;
        plan.BaseY = BaseY;
        plan.Rotation = Rotation;
        plan.UnitsPerMm = UnitsPerMm;
    }

    /// <summary>
    /// Положение начала уровня на основном чертеже.
    /// </summary>
    public PlanPose Base => new(BaseX, BaseY, Rotation);

    /// <summary>
    /// Указывает, что положение и масштаб допускают пересчет точек между уровнем и основным чертежом.
    /// </summary>
    public bool IsValid =>
        double.IsFinite(BaseX) && double.IsFinite(BaseY) && double.IsFinite(Rotation) &&
        double.IsFinite(UnitsPerMm) && UnitsPerMm > 0;

    /// <summary>
    /// Переводит точку из системы уровня в основной чертеж.
    /// </summary>
    public PlanPose ToSheet(PlanPose level)
    {
        // Rotation is in degrees counterclockwise. The level point is scaled from millimetres to
        // sheet units first, then rotated, then shifted by the base. For example, with base (10,
        // 0), Rotation 90 and UnitsPerMm 2, level (1, 0) maps to sheet (10, 2).
        var (sine, cosine) = Turn();
        var along = level.X * UnitsPerMm;
        var across = level.Y * UnitsPerMm;
        return new PlanPose(
            BaseX + along * cosine - across * sine,
            BaseY + along * sine + across * cosine,
            PlanPose.Normalize(Rotation + level.Rotation));
    }

    /// <summary>
    /// Переводит точку из основного чертежа в систему уровня.
    /// </summary>
    public PlanPose ToLevel(PlanPose sheet)
    {
        // This reverses ToSheet by shifting, then rotating back, then dividing by UnitsPerMm. It
        // needs UnitsPerMm above zero, as IsValid checks. For example, sheet (10, 2) returns to
        // level (1, 0) within rounding error.
        var (sine, cosine) = Turn();
        var dx = sheet.X - BaseX;
        var dy = sheet.Y - BaseY;
        return new PlanPose(
            (dx * cosine + dy * sine) / UnitsPerMm,
            (dy * cosine - dx * sine) / UnitsPerMm,
            PlanPose.Normalize(sheet.Rotation - Rotation));
    }

    /// <summary>
    /// Переводит точку из основного чертежа в систему уровня.
    /// </summary>
    public PlanPoint ToLevel(PlanPoint sheet)
    {
        // A zero rotation is passed only to reuse the pose conversion. The rotation in the result
        // is dropped.
        var level = ToLevel(new PlanPose(sheet.X, sheet.Y, 0));
        return new PlanPoint(level.X, level.Y);
    }

    private (double Sine, double Cosine) Turn()
    {
        // Rotation is stored in degrees, but Math.Sin and Math.Cos take radians.
        var angle = Rotation * Math.PI / 180;
        return (Math.Sin(angle), Math.Cos(angle));
    }
}
