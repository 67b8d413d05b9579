// Stand-in for the commercial Telerik UI for ASP.NET AJAX, which no package registry serves.
// Written from this project's callers alone: each class is a thin layer that hands the real work
// on to System.Web's own controls.
namespace Telerik.Web.UI
{
    using System.Collections;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The page's script manager: System.Web's ScriptManager as it is.
    /// </summary>
    public class RadScriptManager : ScriptManager
    {
    }

    /// <summary>
    /// The data grid: System.Web's GridView, showing the columns of its MasterTableView.
    /// </summary>
    public class RadGrid : GridView
    {
        GridTableView m_tvMaster;

        public RadGrid()
        {
            // The markup declares every column the grid shows.
            AutoGenerateColumns = false;
        }

        public GridTableView MasterTableView
        {
            get { return m_tvMaster; }
            set
            {
                m_tvMaster = value;
                foreach (DataControlField dcfColumn in value.Columns)
                {
                    Columns.Add(dcfColumn);
                }
            }
        }
    }

    /// <summary>
    /// Holds the columns that the markup declares for a grid.
    /// </summary>
    public class GridTableView
    {
        DataControlFieldCollection m_lColumns = new DataControlFieldCollection();

        public DataControlFieldCollection Columns
        {
            get { return m_lColumns; }
        }
    }

    public class GridBoundColumn : BoundField
    {
    }

    public class GridTemplateColumn : TemplateField
    {
    }

    /// <summary>
    /// Shows, for the row's value, the ListTextField of the first item in the data source
    /// DataSourceID whose ListValueField equals that value as a string.
    /// </summary>
    public class GridDropDownColumn : BoundField
    {
        string m_strDataSourceID = "";
        string m_strListValueField = "";
        string m_strListTextField = "";

        public string DataSourceID
        {
            get { return m_strDataSourceID; }
            set { m_strDataSourceID = value; }
        }
        public string ListValueField
        {
            get { return m_strListValueField; }
            set { m_strListValueField = value; }
        }
        public string ListTextField
        {
            get { return m_strListTextField; }
            set { m_strListTextField = value; }
        }

        protected override string FormatDataValue(object dataValue, bool encode)
        {
            string strValue = (dataValue == null) ? "" : dataValue.ToString();
            string strText = "";
            IDataSource dsList = (IDataSource)Control.NamingContainer.FindControl(DataSourceID);
            dsList.GetView("").Select(DataSourceSelectArguments.Empty, delegate(IEnumerable lItems)
            {
                foreach (object oItem in lItems)
                {
                    if (DataBinder.GetPropertyValue(oItem, ListValueField, null) == strValue)
                    {
                        strText = DataBinder.GetPropertyValue(oItem, ListTextField, null);
                        return;
                    }
                }
            });
            return base.FormatDataValue(strText, encode);
        }
    }
}
