/*
 * Declares a COM interface, matched to its type library by GUID, whose read-only indexer returns
 * an INCT_BaseReg for an integer index.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FentaDor
{
	[Guid("E0088BD3-57DE-4163-8301-CA635434BE91")]
	[TypeIdentifier]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface INCT_SysState
	{
		[IndexerName("BR_ByIndex")]
		INCT_BaseReg this[[In] int Index]
		{
			// The result is marshaled as a COM interface pointer.
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
