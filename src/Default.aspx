<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="_Default.aspx.cs" Inherits="TestComboLabel._Default" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Assembly="TestComboLabel" Namespace="TestComboLabel" TagPrefix="tcl" %>
<!DOCTYPE html>
<html>
<head>
    <title>TestComboLabel</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ObjectDataSource ID="odsTestMembers" runat="server" TypeName="TestComboLabel.TestData" SelectMethod="GetSomeMembers" />
        <asp:ObjectDataSource ID="odsTestFunctions" runat="server" TypeName="TestComboLabel.TestData" SelectMethod="GetFunctions" />
        <telerik:RadScriptManager ID="RadScriptManager1" runat="server" />

        <h2>Function through the grid's drop-down column</h2>
        <telerik:RadGrid ID="rgTestGDDC" runat="server" DataSourceID="odsTestMembers">
            <MasterTableView>
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" />
                    <telerik:GridDropDownColumn DataField="FunctionID" HeaderText="Function" DataSourceID="odsTestFunctions"
                        ListValueField="FunctionID" ListTextField="FunctionName" />
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>

        <h2>Function through a ComboLabel</h2>
        <telerik:RadGrid ID="rgTestCL" runat="server" DataSourceID="odsTestMembers">
            <MasterTableView>
                <Columns>
                    <telerik:GridBoundColumn DataField="Name" HeaderText="Name" />
                    <telerik:GridTemplateColumn HeaderText="Function">
                        <ItemTemplate>
                            <tcl:ComboLabel ID="clFunction" runat="server" DataSourceID="odsTestFunctions"
                                DataValueField="FunctionID" DataTextField="FunctionName" SelectedValue='<%# Eval("FunctionID") %>' />
                        </ItemTemplate>
                    </telerik:GridTemplateColumn>
                </Columns>
            </MasterTableView>
        </telerik:RadGrid>
    </form>
</body>
</html>
