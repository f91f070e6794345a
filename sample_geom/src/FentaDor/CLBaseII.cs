/*
 * Declares the COM interfaces through which an NC program interpreter and its host exchange data;
 * all of them are imported and IUnknown-based. INCT_Interpreter is the side the interpreter
 * implements, and the host hands over its service objects through SetInterface as plain IUnknown
 * pointers. These services are the block execution array, the system state registers, the geometry
 * output and the analyzer settings. The interpreter describes the registers it understands through
 * INCT_RegisterList, INCT_Register and INCT_RegisterValues, and receives each parsed register as
 * an INCT_BaseReg. It queues its own work in INCT_BlockExecArray and writes tool path elements to
 * INCT_GeomCLData. Because these are ComImport interfaces, member order fixes the vtable layout
 * and must match the host's definitions, while TypeIdentifier lets the types match by GUID.
 */
using System;
using System.Runtime.InteropServices;

namespace FentaDor
{
  /// <summary>
  /// Implemented by TInterpreter, which expects SetInterface before Initialize and reads the
  /// per-block state reset by BeforeInterprete during the following Interprete calls, so the host's
  /// call order matters.
  /// </summary>
  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.GuidAttribute("3692B7BE-D814-40C3-AA71-DEAB06028410")]
  [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
  [System.Runtime.InteropServices.TypeIdentifierAttribute()]
  public interface INCT_Interpreter
  {
    /// <summary>
    /// Strings cross the boundary as BSTR, both for return values and for the In parameters below.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetIdentifier();
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
    INCT_RegisterList GetRegisters();
    /// <summary>
    /// Receives host services typed only as IUnknown; the implementer probes the object with type
    /// tests, so one call can supply several interfaces at once.
    /// </summary>
    void SetInterface([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object Intf);

    void Initialize();
    void NextOperation();
    /// <summary>
    /// ProcessedChars and both flags are out parameters that every implementation has to assign;
    /// TInterpreter returns zero and false for all three.
    /// </summary>
    void TransLine(
      [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string CurrentLine,
      out int ProcessedChars, out bool NextLine, out bool BreakLine);

    // Intereter register management
    bool DefineRegister([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Addr, out int Index);

    void BeforeInterprete();
    /// <summary>
    /// ExecNum is an index into the block execution array; TInterpreter passes it to
    /// INCT_BlockExecArray.Get.
    /// </summary>
    void Interprete([System.Runtime.InteropServices.In]int ExecNum);
    void AfterInterprete();

    bool EndOfProgram();
  }

  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.GuidAttribute("B678A0BB-EF18-4EA2-A52F-55DD4C938136")]
  [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
  [System.Runtime.InteropServices.TypeIdentifierAttribute()]
  public interface INCT_RegisterList
  {
    /// <summary>
    /// Exposed to COM as an indexed property getter; TRegisterList backs it with a zero-based list,
    /// so an out-of-range index throws on the managed side.
    /// </summary>
    INCT_Register this[[System.Runtime.InteropServices.In] int Index]
    {
      [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
      get;
    }
    int Count { get; }
  }

  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.GuidAttribute("47F76EBC-1A36-4E0E-968D-488C15BC012D")]
  [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
  [System.Runtime.InteropServices.TypeIdentifierAttribute()]
  public interface INCT_Register
  {
    /// <summary>
    /// Addr and Name differ: in TRegisterList.Fill several registers share the Addr "G" but each
    /// has its own Name, and TRegisterList.RunCommand dispatches on Name.
    /// </summary>
    string Addr { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
    string Id { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
    string Name { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
    string Comment { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
    /// <summary>
    /// These values are set per register in TRegisterList.Fill, for example sgnMinus,
    /// pntAlwaysPoint, 5 and 3 for X.
    /// </summary>
    TNCSign Sign { get; }
    TNCPoint Point { get; }
    int BeforePoint { get; }
    int AfterPoint { get; }
    bool LeadingZeros { get; }
    bool TrailingZeroes { get; }
    TNCValueAvailType ValueAvail { get; }
    /// <summary>
    /// Holds the value list given for a register in Fill, such as {90, 91} for GAbsInc; a register
    /// created without a list exposes an empty one with Count 0.
    /// </summary>
    INCT_RegisterValues Values { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
    /// <summary>
    /// In Fill this is true only for the INTERP, GAbsInc and PLANE registers.
    /// </summary>
    bool Modal { get; }
  }

  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.GuidAttribute("FEFB5BEA-C9D8-4F23-83DD-DEF9363DACE0")]
  [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
  [System.Runtime.InteropServices.TypeIdentifierAttribute()]
  public interface INCT_RegisterValues
  {
    double this[[System.Runtime.InteropServices.In] int i] { get; }
    int Count { get; }
  }

  // System State
  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.GuidAttribute("35127D7B-BA81-49B2-A5AE-D18098C4D835")]
  [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
  [System.Runtime.InteropServices.TypeIdentifierAttribute()]
  public interface INCT_BaseReg
  {
    /// <summary>
    /// One register from the system state: Name is matched against TRegister.Name in RunCommand,
    /// and the value is read as Int for G codes and as Flt for coordinates, radius and feed.
    /// </summary>
    string Name { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
    int Int { get; }
    double Flt { get; }
  }

  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.GuidAttribute("A582151F-4623-4054-8B53-4E4799CF915B")]
  [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
  [System.Runtime.InteropServices.TypeIdentifierAttribute()]
  public interface INCT_BlockExecArray
  {
    /// <summary>
    /// Appends an entry; ExecParam is an opaque pointer-sized value, which TInterpreter fills with
    /// a TDelayedCmd number rather than an address.
    /// </summary>
    int Add([System.Runtime.InteropServices.In] TNCExecObj ExecType, [System.Runtime.InteropServices.In] System.IntPtr ExecParam);
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
    INCT_BlockExecObject Get([System.Runtime.InteropServices.In] int Index);
  }

  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.GuidAttribute("C1F8A31E-C05E-4A7E-AD14-7EB31CFAE356")]
  [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
  [System.Runtime.InteropServices.TypeIdentifierAttribute()]
  public interface INCT_BlockExecObject
  {
    /// <summary>
    /// Read back in Interprete: for exReg entries ExecParam is an index into the system state, and
    /// for exObj entries it is a TDelayedCmd value.
    /// </summary>
    TNCExecObj ExecType { get; }
    System.IntPtr ExecParam { get; }
  }

  // Geometry
  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.GuidAttribute("86013BD3-829B-474D-ACF5-DA3FFEC77302")]
  [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
  [System.Runtime.InteropServices.TypeIdentifierAttribute()]
  public interface INCT_GeomCLData
  {
    /// <summary>
    /// OutStandardFeed selects a feed kind without a value, which TInterpreter uses for rapid;
    /// OutFeed also passes the feed value and the mpm flag, which TInterpreter sends as IsMPM.
    /// </summary>
    void OutStandardFeed([System.Runtime.InteropServices.In] TNCFeedType Feed);
    void OutFeed([System.Runtime.InteropServices.In] TNCFeedType Feed, [System.Runtime.InteropServices.In] double Value, [System.Runtime.InteropServices.In] bool mpm);

    void SetCurrentPlane([System.Runtime.InteropServices.In] TNCPlaneType Plane);

    /// <summary>
    /// CutTo3d and ArcTo2d receive no start point.
    /// </summary>
    void CutTo3d([System.Runtime.InteropServices.In] TNC3DPoint P);
    /// <summary>
    /// TInterpreter passes a radius that is negative for clockwise arcs, and sets CanBeFull true
    /// only when the center came from I, J, K.
    /// </summary>
    void ArcTo2d([System.Runtime.InteropServices.In] TNC3DPoint Pe, [System.Runtime.InteropServices.In] TNC3DPoint Pc, [System.Runtime.InteropServices.In] TNCPlaneType Plane, [System.Runtime.InteropServices.In] double R, [System.Runtime.InteropServices.In] bool CanBeFull);
    /// <summary>
    /// Returns two points; TInterpreter reads only P, copying it into its end point in
    /// BeforeInterprete.
    /// </summary>
    void GetLastPosition(out TNC3DPoint P, out TNC3DPoint N);
  }
}
namespace BrabeNex
{
  /// <summary>
  /// BeginUpdate and EndUpdate bracket a batch of setting changes; TInterpreter.Initialize calls
  /// EndUpdate in a finally block so the pair stays balanced.
  /// </summary>
  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.GuidAttribute("2F78C910-8676-492D-9AA3-C462F9E31FE4")]
  [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
  [System.Runtime.InteropServices.TypeIdentifierAttribute()]
  public interface INCT_Analyzer
  {
    void BeginUpdate();
    void EndUpdate();
    /// <summary>
    /// Each property here contributes a getter slot and a setter slot, in declaration order.
    /// </summary>
    bool CanUseEqualToAssignRegister { get; [param: System.Runtime.InteropServices.In] set; }
    bool RegistersContainSpaces { get; [param: System.Runtime.InteropServices.In] set; }
    bool RegistersCanEndWithPlusOrMinus { get; [param: System.Runtime.InteropServices.In] set; }
    bool RegistersCanEndWithNumber { get; [param: System.Runtime.InteropServices.In] set; }
    bool LineBeginWithNumber { get; [param: System.Runtime.InteropServices.In] set; }
    INCT_Comments Comments { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
    INCT_Brackets Brackets { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
  }
  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.GuidAttribute("7605AF43-02D5-412C-BAA8-4B5D2FA94477")]
  [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
  [System.Runtime.InteropServices.TypeIdentifierAttribute()]
  public interface INCT_Comments
  {
    /// <summary>
    /// Adds a comment delimiter pair; Initialize also registers pairs whose closing string is
    /// empty.
    /// </summary>
    int Add([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Open, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Close);
  }
  [System.Runtime.InteropServices.ComImportAttribute()]
  [System.Runtime.InteropServices.GuidAttribute("305C3E43-CC2B-4729-889D-14102E9A3A4E")]
  [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
  [System.Runtime.InteropServices.TypeIdentifierAttribute()]
  public interface INCT_Brackets
  {
    /// <summary>
    /// Bracket characters travel as UTF-16 code units; a C# char argument converts to ushort
    /// implicitly, as in Initialize.
    /// </summary>
    int Add([System.Runtime.InteropServices.In] ushort Open, [System.Runtime.InteropServices.In] ushort Close);
  }
}
