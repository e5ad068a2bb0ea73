/*
 * Managed wrappers each hold one raw pointer to a native CadLib object; it starts as null, is
 * stored by a setter and is returned unchanged by a getter. The pointed-to structs are fixed
 * 8-byte sequential layouts with one private field, so managed code handles them only through
 * pointers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Prisarix.Acad;

namespace CadLib
{
	internal class CwCadLibDatabase : ICwCadLibDatabase, ICwCadLibGridManager, ICwCadLibBIM
	{
		private unsafe ICadLibDatabase* pCadLibDb;

		/// <summary>
		/// Both manager properties return this same instance, so grid and BIM calls share the one
		/// stored database pointer.
		/// </summary>
		public virtual ICwCadLibGridManager GripManager => this;

		public virtual ICwCadLibBIM BimManager => this;

		public unsafe CwCadLibDatabase()
		{
			pCadLibDb = null;
		}

		/// <summary>
		/// Stores the pointer as given, and nothing in this class frees it, so its lifetime stays
		/// with the caller.
		/// </summary>
		public unsafe void SetDatabase(ICadLibDatabase* db)
		{
			pCadLibDb = db;
		}

		public unsafe ICadLibDatabase* GetDatabase()
		{
			return pCadLibDb;
		}
	}
	internal class CwCadLibObject : ICwCadLibObject
	{
	    private unsafe ICadLibObject* pObj;

	    public unsafe CwCadLibObject()
	    {
	        pObj = null;
	    }

	    public unsafe void setObject(ICadLibObject* obj)
	    {
	        pObj = obj;
	    }

	    public unsafe ICadLibObject* getObject()
	    {
	        return pObj;
	    }
	}
	internal class CwCadLibView : ICwCadLibView
	{
	    private unsafe ICadLibViewMesh* pObj;

	    public unsafe CwCadLibView()
	    {
	        pObj = null;
	    }

	    public unsafe void setObject(ICadLibViewMesh* obj)
	    {
	        pObj = obj;
	    }

	    public unsafe ICadLibViewMesh* getObject()
	    {
	        return pObj;
	    }
	}
	public partial class CwCadLibService : ICwCadLibService, IDisposable
	{
	    public unsafe ICadLibExportService* pDbService;

	    /// <summary>
	    /// Each call builds a new service rather than reusing an earlier one.
	    /// </summary>
	    public static ICwCadLibService GetInstance(string installPath)
	    {
	        return new CwCadLibService(installPath);
	    }

	    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	    {
	    }

	    public void Dispose()
	    {
	        Dispose(true);
	        // Suppressing finalization after Dispose(true) keeps any finalizer from running
	        // cleanup a second time.
	        GC.SuppressFinalize(this);
	    }
	}
}

/// <summary>
/// Size = 8 pins the struct to exactly one 8-byte field, so its layout stays fixed for interop.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICadLibDatabase
{
	private long dbk;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct ICadLibExportService
{
	private long dcf;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICadLibObject
{
	private long cyk;
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICadLibViewMesh
{
	private long dbm;
}
