namespace TestComboLabel
{
    public partial class _Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Telerik.Web.UI.RadScriptManager RadScriptManager1;
        protected global::Telerik.Web.UI.RadGrid rgTestGDDC;
        protected global::Telerik.Web.UI.RadGrid rgTestCL;
        protected global::System.Web.UI.WebControls.ObjectDataSource odsTestMembers;
        protected global::System.Web.UI.WebControls.ObjectDataSource odsTestFunctions;
    }
}
