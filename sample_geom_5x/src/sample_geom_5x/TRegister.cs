/*
 * Data holder for one register definition that the host reads through INCT_Register. It carries
 * the address, name, number format, value availability, allowed values and modality, plus the Cmd
 * handler that TRegisterList.RunCommand invokes.
 */
using System;
using FentaDor;

namespace sample_geom_5x
{
    public class TRegister : INCT_Register
    {
        public string Addr { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }
        public TNCSign Sign { get; set; }
        public TNCPoint Point { get; set; }
        public int BeforePoint { get; set; }
        public int AfterPoint { get; set; }
        public bool LeadingZeros { get; set; }
        public bool TrailingZeroes { get; set; }
        public TNCValueAvailType ValueAvail { get; set; }
        public INCT_RegisterValues Values { get; set; }
        public Boolean Modal { get; set; }
        public Command Cmd { get; set; }
    }
}
