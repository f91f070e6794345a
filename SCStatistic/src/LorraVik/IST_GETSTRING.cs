/*
 * COM interface, imported by GUID, whose single method returns text marshalled as a BSTR.
 */
using System.Runtime.InteropServices;

namespace LorraVik
{

	[Guid("E73C3F48-2C0F-476B-8A6A-B55A98CA4963")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport()]
    [TypeIdentifier]

    public interface IST_GETSTRING
	{
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetString();

	}
}
