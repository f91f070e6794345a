// Namespaces that the first commit's files name only in using directives and use nothing from
// (they held parts of the program and of its libraries that this source does not include).
// Declared empty so those directives resolve.
namespace LicenseManagerGUI.Properties.Langs { }
namespace LicenseManagerGUI.GUIData.Enums { }
namespace LicenseManagerGUI.Notification { }
namespace LicenseManagerGUI.Providers { }
namespace LicenseManagerGUI.Sessions { }
namespace LicenseManagerGUI.LicenseDataGrid.ghTreeView { }
namespace LicenseManagerGUI.Dialogs { }
namespace LicenseManagerGUI.Pages { }
namespace LicenseManagerGUI.Utils { }
namespace LicenseManagerGUI.Windows { }
namespace LicenseManagerLib.Controller.Extensions { }
namespace LicenseManagerLib.Controller.ServerProtection { }
namespace LicenseManagerLib.Controller.Synchronization { }
namespace LicenseManagerLib.Service { }
namespace LicenseManagerLib.ViewModel.Menu { }
namespace LicenseManagerLib.Model.Communications { }
namespace LicenseManagerLib.Model.Configuration { }
namespace LicenseManagerLib.Model.Container { }
namespace LicenseManagerLib.Model.Enum { }
namespace LicenseManagerLib.Model.Machine { }
namespace LicenseManagerLib.Model.NativeB2S { }
namespace LicenseManagerLib.Model.Notifications { }
namespace LicenseManagerLib.Model.Products { }
namespace LicenseManagerLib.Model.Web { }
namespace Microsoft.Runtime.CompilerServices { }
namespace Operation.CommunicationAgent { }
namespace WebUpdater { }
