/*
 * Holds one plint as an indexed, named list of pairs and renders it as a short text. The phone
 * profile creates plints in AddPlint, which fills the pairs from the module's port count, and
 * later asks each plint to copy the linked port names into its pairs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS
{
    /// <summary>
    /// Содержит спарки соответствующей платы (blok)
    /// </summary>
    [Serializable]
    [UgoType(2033, Version = Version, Text = ObjectLibScsLocalizationDictionary.PlintDescription)]
    public class ScsPlint
    {
        #region Fields

        /// <summary>
        /// Список спарок
        /// </summary>
        private List<ScsPlintPair> _plintPairList = new List<ScsPlintPair>();

        /// <summary>
        /// Номер бла
        /// </summary>
        private int _plintIndex;

        /// <summary>
        /// Название блока
        /// </summary>
        private string _plintName = CadToolwareLocalizationDictionary.Plint.GetLocalizedString();

        /// <summary>
        /// Версия класса
        /// </summary>
        public const int Version = 2;

        #endregion

        /// <summary>
        /// Cписок спарок
        /// </summary>
        [UgoProperty(PrpType = PropertyType.List, ItemType = typeof(ScsPlintPair))]
        [Property(Text = ObjectLibScsLocalizationDictionary.Couple, Category = PlatformLocalizationDictionary.Basic, ReadOnly = true)]
        public List<ScsPlintPair> PlintPairList
        {
            get { return _plintPairList; }
            // The setter replaces the whole list, and PairCount then counts the new list.
            set { _plintPairList = value; }
        }

        [Property(Text = ObjectLibScsLocalizationDictionary.CoupleCount, Category = PlatformLocalizationDictionary.Basic, ReadOnly = true)]
        public int PairCount => PlintPairList.Count;

        /// <summary>
        /// Номер бла
        /// </summary>
        [UgoProperty]
        [Property(Text = ObjectLibScsLocalizationDictionary.NumPlint, Category = PlatformLocalizationDictionary.Basic, ReadOnly = true)]
        public int PlintIndex
        {
            get { return _plintIndex; }
            set { _plintIndex = value; }
        }

        /// <summary>
        /// Название блока
        /// </summary>
        [UgoProperty]
        [Property(Text = ObjectLibScsLocalizationDictionary.NamePlint, Category = PlatformLocalizationDictionary.Basic, ReadOnly = true)]
        public string PlintName
        {
            get { return _plintName; }
            set { _plintName = value; }
        }

        public override string ToString()
        {
            // Builds "(index) [p1, p2, ...]" with two-digit padding, e.g. index 3 with pair ports
            // 1, 2 and 12 gives "(03) [01, 02, 12]"; a plint with no pairs gives "(03) []".
            var tmpString = new StringBuilder();
            tmpString.Append("(");
            tmpString.Append(DoubleFormatPort(_plintIndex));
            tmpString.Append(") [");

            for (int i = 0; i < PlintPairList.Count; i++)
            {
                if (i != 0) tmpString.Append(", ");
                tmpString.Append(DoubleFormatPort(PlintPairList[i].PairPort));
            }
            tmpString.Append("]");

            return tmpString.ToString();
        }

        public static string DoubleFormatPort(int portNum)
        {
            // Only 0 to 9 get a leading zero; negative numbers and numbers from 10 up are left
            // unpadded, e.g. 7 gives "07", -3 gives "-3" and 123 gives "123".
            if (portNum < 10 && portNum >= 0)
                return ("0" + portNum);
            return portNum.ToString();
        }


        public void SetPlintPairsPortToName()
        {
            foreach (var plintPair in PlintPairList)
            {
                // Pairs without a linked ScsPort keep their previous PortNameTo.
                if (plintPair.PairScsPort != null)
                {
                    plintPair.PortNameTo = plintPair.PairScsPort.PortName;
                }
            }
        }
    }
}
