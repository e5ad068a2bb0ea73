namespace Prisarix.Piping.Common.Calc
{
    /// <summary>
    /// Калькулятор перепада давления
    /// </summary>
    public interface IFixturePressureLossAndKvCalculator
    {
        /// <summary>
        /// Расчитывает перепад давления
        /// </summary>
        /// <param name="coolantFlow">Расход воды</param>
        /// <param name="kv">Kvн</param>
        double CalculatePressureLoss(double coolantFlow, double kv);

        /// <summary>
        /// Расчитывает kv
        /// </summary>
        /// <param name="coolantFlow">Расход воды</param>
        /// <param name="pressureLoss">Потеря давления</param>
        double CalculateKv(double coolantFlow, double pressureLoss);
    }
}
