/*
 * A DataGridView without automatic column generation that discards any exception from handle
 * creation or window message processing.
 */
using System;
using System.Windows.Forms;

namespace Prisarix.Studio.Forms;

public class DataGridViewer : DataGridView
{
	public DataGridViewer()
	{
		AutoGenerateColumns = false;
	}
	protected override void OnHandleCreated(EventArgs e)
	{
		try { base.OnHandleCreated(e); }
		catch { }
	}
	protected override void WndProc(ref Message m)
	{
		try { base.WndProc(ref m); }
		catch { }
	}
}
