/*
 * Declares enums and a point struct that are embedded from a COM type library, each matched by the
 * library GUID and full type name.
 */
using System.Runtime.InteropServices;

namespace FentaDor
{
	[TypeIdentifier("80AEBA1B-43B5-41A9-BEB7-EAE847599E9F", "FentaDor.TNCSign")]
	public enum TNCSign
	{
		sgnNoSign,
		sgnMinus,
		sgnPlusAndMinus
	}
	
	[TypeIdentifier("80AEBA1B-43B5-41A9-BEB7-EAE847599E9F", "FentaDor.TNCPoint")]
	public enum TNCPoint
	{
		pntNoPoint,
		pntPoint,
		pntAlwaysPoint
	}
	
	[TypeIdentifier("80AEBA1B-43B5-41A9-BEB7-EAE847599E9F", "FentaDor.TNCValueAvailType")]
	public enum TNCValueAvailType
	{
		vatValue,
		vatOnlyAddr,
		vatBoth
	}
	
	/// <summary>
	/// Pack = 1 with three doubles gives a 24-byte layout with X, Y and Z in that order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	[TypeIdentifier("80AEBA1B-43B5-41A9-BEB7-EAE847599E9F", "FentaDor.TNC3DPoint")]
	public struct TNC3DPoint
	{
		public double X;
		public double Y;
		public double Z;
	}
	
	[TypeIdentifier("80AEBA1B-43B5-41A9-BEB7-EAE847599E9F", "FentaDor.TNCPlaneType")]
	public enum TNCPlaneType
	{
		/// <summary>
		/// Numbering starts at 1, so ptYZ is 2, ptZX is 3, and zero is not a member.
		/// </summary>
		ptXY = 1,
		ptYZ,
		ptZX
	}
	
	[TypeIdentifier("80AEBA1B-43B5-41A9-BEB7-EAE847599E9F", "FentaDor.TNCExecObj")]
	public enum TNCExecObj
	{
		exReg,
		exObj,
		exProc
	}
	
	[TypeIdentifier("80AEBA1B-43B5-41A9-BEB7-EAE847599E9F", "FentaDor.TNCFeedType")]
	public enum TNCFeedType
	{
		/// <summary>
		/// Every value after ffWorking is a distinct power of two, each occupying its own bit.
		/// </summary>
		ffWorking = 0,
		ffRapid = 1,
		ffFirst = 2,
		ffEngage = 4,
		ffRetract = 8,
		ffPlunge = 0x10,
		ffFinish = 0x20,
		ffNext = 0x40,
		ffReturn = 0x80,
		ffApproach = 0x100
	}
}
