/*
 * Settable data for one piece of technical equipment. It covers load category, phase count,
 * purpose mode, socket use and a scheme UGO name for each consumer kind, plus read-only Ki and Gxl
 * flags and an Update method.
 */
namespace Prisarix.Electrica
{
    public interface ITechnicalEquip
    {
        LoadingCategory LoadCategory { get; set; }

        Prisarix.ObjectLib.WireCommon.Db.DbFider.PhaseCountEnum PhaseCount { get; set; }

        bool IsKi { get; }

        bool IsGxlGroup { get; }

        PurposeWorkEnum PurposeWorkMode { get; set; }

        string ElSocketSchemeUgoName { get; set; }

        string ElEngineSchemeUgoName { get; set; }

        string ElHeaterSchemeUgoName { get; set; }

        string ElComplexConsumerSchemeUgoName { get; set; }

        string ElBoardSchemeUgoName { get; set; }

        bool UseSocket { get; set; }

        void Update();
    }
}
