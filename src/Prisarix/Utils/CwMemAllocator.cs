/*
 * Allocates and releases roughly one-megabyte blocks to fill memory on purpose. TestMemoryWarning
 * holds a reserve and allocates until the runtime throws OutOfMemoryException. It records the
 * diagnostics text when the low-memory check first fails and again at the failure, then frees
 * everything and shows both texts.
 */
using System;
using System.Collections.Generic;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.Utils
{
  [Component]
  public sealed class CwMemAllocator : ICwMemAllocator
  {
    private readonly List<MemLargeObject> _largeObjects = new List<MemLargeObject>();
    private readonly IMessageBox _messageBox;

    public void TestMemoryWarning()
    {
      var sMsgWarning = string.Empty;
      var sMsgOutOfMemory = string.Empty;
      var lst = new List<MemLargeObject>();
      for (var i = 0; i < 30; i++) //Выделяем 30 Мб на непонтный случай прежде чем основная системя не видит что памяти не хватает (для Desktop приложений иногда памяти много) и выпадает exo
      {
        lst.Add(new MemLargeObject());
      }
      try
      {
        // Ends only through OutOfMemoryException; any other exception propagates without freeing
        // the blocks already held.
        while (true)
        {
          MemAlloc(25);
          if (string.IsNullOrEmpty(sMsgWarning))
          {
            if (!DiagnosticsService.MemoryEnough())
            {
              sMsgWarning = DiagnosticsService.GetStatsString();
              DiagnosticsService.ShowOutOfMemoryWarning(DiagnosticsService.Is3GSupportOn);
              DiagnosticsService.ShowOutOfMemoryWarning(true);
              DiagnosticsService.ShowOutOfMemoryWarning(false);
            }
          }
        }
      }
      catch (OutOfMemoryException)
      {
        // Dropping the reserve first leaves room for building the statistics string; Free then
        // releases every block from this and earlier MemAlloc calls.
        lst.Clear();
        sMsgOutOfMemory = DiagnosticsService.GetStatsString();
        Free();
      }
      _messageBox.Show($"MemWarning: {sMsgWarning}\nOutMemExc: {sMsgOutOfMemory}");
    }

    public void MemAlloc(int mbCount)
    {
      for (var i = 0; i < mbCount; i++)
      {
        _largeObjects.Add(new MemLargeObject());
      }
    }

    public void Free()
    {
      _largeObjects.Clear();
    }


    /// <summary>
    /// Each instance holds 20 arrays of 51,200 bytes, 1,024,000 bytes in all, so MemAlloc(25) adds
    /// about 25 MB.
    /// </summary>
    private class MemLargeObject
    {
      public readonly List<MemByteAllocArray> _arrs = [];

			public MemLargeObject()
      {
        for (var i = 0; i < 20; i++)
        {
          _arrs.Add(new MemByteAllocArray());
        }
      }

    }

    private class MemByteAllocArray
    {
      public MemByteAllocArray()
      {
        Bytes = new byte[51200];
      }

			public byte[] Bytes { get; }
		}

    public CwMemAllocator(IMessageBox messageBox)
    {
      Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
      _messageBox = messageBox;
    }
  }
}
