/*
 * Converts installer kinds between the enum and the lowercase strings "nsis" and "msi", using NSIS
 * as the fallback in both directions.
 */
namespace GalnoRex.Model
{
    public class InstallerTechnologies{
        public enum InstallerTechnology
        {
            NSIS,
            MSI
        }

        public static InstallerTechnology FromString(string value)
        {
            switch(value)
            {
                case "nsis": return InstallerTechnology.NSIS;
                case "msi": return InstallerTechnology.MSI;
                // The match is case-sensitive, so "MSI", null or any unknown text all map to NSIS.
                default: return InstallerTechnology.NSIS;
            }
        }

        public static string ToString(InstallerTechnology value)
        {
            switch (value)
            {
                case InstallerTechnology.NSIS : return "nsis";
                case InstallerTechnology.MSI : return "msi";
                // Reached only by an enum value cast from an undefined integer.
                default: return "nsis";
            }
        }

    }
}
