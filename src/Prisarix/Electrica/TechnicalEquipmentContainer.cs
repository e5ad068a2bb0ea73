/*
 * Keeps technical equipment grouped under boards and loads it from one of two file layouts in the
 * project's directory. When the main list file exists, boards are read from it and each opens its
 * own data from that directory. Otherwise the older single table is read through the base CiTable
 * into _teRecs, and those records are moved under the first board. TeCounter holds the next unique
 * id, and FullTeList flattens every board's equipment into a new list on each access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using static Prisarix.OS;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;

namespace Prisarix.Electrica
{
    public class TechnicalEquipmentContainer : CiTable
    {
        private const string FileName = "techEquipTable.xml";
        private readonly List<TechnicalEquip> _teRecs = new List<TechnicalEquip>();
        public List<TechEquipBoard> BoardList { get; } = new List<TechEquipBoard>();

        private const string MainFileListName = "MainTechEquipList.xml";

        [ColumnInfo(Name = "TeCounter")]
        public int TeCounter
        {
            get; set;
        } = 1;

        /// <summary>
        /// One default board exists so the older layout has somewhere to place records;
        /// OpenVersion1 clears it.
        /// </summary>
        public TechnicalEquipmentContainer()
        {
            var board = new TechEquipBoard();
            BoardList.Add(board);
        }

        public void Open(string oldName, string mainFileName)
        {
            if (!File.Exists(mainFileName))
            {
                OpenOld(oldName);
                return;
            }

            OpenVersion1(mainFileName);
        }

        private void OpenVersion1(string mainFileName)
        {
            // The list is cleared first so the default board from the constructor is not kept next
            // to the loaded ones.
            BoardList.Clear();
            foreach (TechEquipBoard board1 in TableFile.Open<TechEquipBoard>(mainFileName))
            {
                BoardList.Add(board1);
                var boardDir = Path.GetDirectoryName(mainFileName);
                board1.Open(boardDir);
                // Each board overwrites TeCounter, so the last board's value stands until the
                // check below.
                TeCounter = board1.TeCounter;
            }

            var maxUnicId = 0;
            foreach (var teRec in FullTeList)
            {
                if (teRec.UnicId > maxUnicId)
                {
                    maxUnicId = teRec.UnicId;
                }
            }

            // This raises TeCounter past the highest id and gives every repeated id after its
            // first occurrence a fresh one. For example, with ids 1, 2, 2 and TeCounter 2,
            // TeCounter becomes 3, the second record with id 2 gets 3, and TeCounter ends at 4.
            if (maxUnicId >= TeCounter)
            {
                TeCounter = maxUnicId + 1;
                var unicIdsCache = new List<int>();
                var brokenUnicIdRecords = new List<TechnicalEquip>();
                foreach (var teRec in FullTeList)
                {
                    if (!unicIdsCache.Contains(teRec.UnicId))
                    {
                        unicIdsCache.Add(teRec.UnicId);
                    }
                    else
                    {
                        brokenUnicIdRecords.Add(teRec);
                    }
                }

                foreach (var brokenTeRec in brokenUnicIdRecords)
                {
                    brokenTeRec.UnicId = TeCounter;
                    TeCounter++;
                }
            }
        }

        private void OpenOld(string oldName)
        {
            base.Open(oldName);
            TechEquipBoard techEquipBoard = null;
            if (BoardList.Count > 0)
            {
                techEquipBoard = BoardList[0];
            }

            if (techEquipBoard == null) return;

            // Records loaded into _teRecs, which List exposes, become children of the first board.
            foreach (var techEquip in _teRecs)
            {
                techEquipBoard.Children.Add(techEquip);
                techEquip.SetItemText();
            }
        }

        public List<TechnicalEquip> FullTeList
        {
            get
            {
                var teList = new List<TechnicalEquip>();
                foreach (var board in BoardList)
                {
                    teList.AddRange(board.Children.OfType<TechnicalEquip>());
                }

                return teList;
            }
        }

        public override IList List => _teRecs;

        public override Type ItemType => typeof(TechnicalEquip);

        internal void TryOpenOld(string prjPath)
        {
            // Both file names are resolved in the directory that holds the project file.
            string rootDir = Path.GetDirectoryName(prjPath);
            string oldName = PathCombiner.Combine(rootDir, FileName);
            string mainFileName = PathCombiner.Combine(rootDir, MainFileListName);
            Open(oldName, mainFileName);
        }

    }
}
