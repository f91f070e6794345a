[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("LicenseManagerGUI.Tests")]
