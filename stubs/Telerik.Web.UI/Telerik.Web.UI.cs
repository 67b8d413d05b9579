// Stand-in for the commercial Telerik UI for ASP.NET AJAX, which no package registry serves.
// Written from this project's callers alone: each class is a thin layer that hands the real work
// on to System.Web's own controls.
namespace Telerik.Web.UI
{
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The page's script manager: System.Web's ScriptManager as it is.
    /// </summary>
    public class RadScriptManager : ScriptManager
    {
    }

    /// <summary>
    /// The data grid: System.Web's GridView.
    /// </summary>
    public class RadGrid : GridView
    {
    }
}
