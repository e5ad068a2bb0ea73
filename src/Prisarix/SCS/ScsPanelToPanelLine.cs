/*
 * Holds one panel-to-panel cable line as a plain record. String fields describe the from and to
 * ends (port, panel, shell, room) and the cable. A cord number and the GlobalIds of both shells
 * complete it. ScsPanelPort keeps a list of these in PanelToPanelLines.
 */
using Prisarix.Acad;

namespace Prisarix.SCS
{
	public sealed class ScsPanelToPanelLine
    {
        public string Pos { set; get; }
        public string Cab_N { set; get; }
        public string Port_From { set; get; }
        public string Pan_From { set; get; }
        public string Shell_From { set; get; }
        public string Room_From { set; get; }
        public string Port_To { set; get; }
        public string Pan_To { set; get; }
        public string Shell_To { set; get; }
        public string Room_To { set; get; }
        public string Cab_Name { set; get; }
        public string UPairs { set; get; }
        public string Cab_Lenght { set; get; }
        public string Pourpose { set; get; }
        public string Label { set; get; }
        public int CordNumber { set; get; }
        public GlobalId ShellFromId { set; get; }
        public GlobalId ShellToId { set; get; }
    }
}
