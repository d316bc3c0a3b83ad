// Stand-in for the maker's Welririx framework: namespaces the project imports but uses nothing
// from, one internal marker type each. Not the real framework.
namespace Welririx.UI { internal class Marker { } }
namespace Welririx.License { internal class Marker { } }
namespace Welririx.Exceptions { internal class Marker { } }
namespace Welririx.Common { internal class Marker { } }
namespace Welririx.Resources { internal class Marker { } }
namespace Welririx.Core.AppServices { internal class Marker { } }
namespace Welririx.Core.AppServices.ProcessManagement { internal class Marker { } }
namespace Welririx.Core.Applets { internal class Marker { } }
namespace Welririx.Core.Response { internal class Marker { } }
namespace Welririx.Core.Rules { internal class Marker { } }
namespace Welririx.Common.DataSetup.FinancialData { internal class Marker { } }
namespace Welririx.UI.Web.Systems { internal class Marker { } }
namespace Welririx.UI.Web.Pages { internal class Marker { } }
namespace Welririx.UI.Web.Applets { internal class Marker { } }
