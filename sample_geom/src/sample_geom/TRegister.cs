/*
 * Settable property bag behind INCT_Register, filled by TRegisterList.Add. Its extra Cmd member is
 * not part of INCT_Register and holds the handler that RunCommand invokes for this register's
 * Name.
 */
using System;
using FentaDor;

namespace sample_geom
{
  public class TRegister : INCT_Register
  {
    #region INCT_Register Members
    public String Addr { get; set; }
    public String Id { get; set; }
    public String Name { get; set; }
    public String Comment { get; set; }
    public TNCSign Sign { get; set; }
    public TNCPoint Point { get; set; }
    public int BeforePoint { get; set; }
    public int AfterPoint { get; set; }
    public bool LeadingZeros { get; set; }
    public bool TrailingZeroes { get; set; }
    public TNCValueAvailType ValueAvail { get; set; }
    public INCT_RegisterValues Values { get; set; }
    public bool Modal { get; set; }
    public Command Cmd { get; set; }
    #endregion
  }
}
