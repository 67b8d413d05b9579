namespace TestComboLabel
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Reflection;
    using System.Security.Permissions;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    /// <summary>
    /// Read-only display control. It finds the data item whose value field, as a string, equals
    /// SelectedValue and renders that item's text field as a plain label.
    /// </summary>
    [AspNetHostingPermission(SecurityAction.Demand,
        Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand,
        Level = AspNetHostingPermissionLevel.Minimal)]
    public class ComboLabel : DataBoundControl
    {
        string m_strCurText = "";

        public string DataTextField
        {
            get
            {
                // A missing entry reads as empty, which PerformDataBinding treats as "no
                // selection" or "use the first property".
                Object o = ViewState["DataTextField"];
                return (o == null) ? String.Empty : (string)o;
            }
            set
            {
                ViewState["DataTextField"] = value;
                // After Init, a changed field or value marks the control for rebinding. Earlier,
                // the first bind picks up the value anyway.
                if (Initialized)
                    OnDataPropertyChanged();
            }
        }
        public string DataValueField
        {
            get
            {
                Object o = ViewState["DataValueField"];
                return (o == null) ? String.Empty : (string)o;
            }
            set
            {
                ViewState["DataValueField"] = value;
                if (Initialized)
                    OnDataPropertyChanged();
            }
        }
        public string SelectedValue
        {
            get
            {
                Object o = ViewState["SelectedValue"];
                return (o == null) ? String.Empty : (string)o;
            }
            set
            {
                ViewState["SelectedValue"] = value;
                if (Initialized)
                    OnDataPropertyChanged();
            }
        }
        /// <summary>
        /// DataSource binding raises DataBinding before the select, and DataSourceID binding raises
        /// it in the callback. This keeps the event to once per bind in both cases.
        /// </summary>
        protected override void PerformSelect()
        {
            // Call OnDataBinding here if bound to a data source using the
            // DataSource property (instead of a DataSourceID), because the
            // databinding statement is evaluated before the call to GetData.
            if (!IsBoundUsingDataSourceID)
            {
                OnDataBinding(EventArgs.Empty);
            }

            // The GetData method retrieves the DataSourceView object from
            // the IDataSource associated with the data-bound control.
            GetData().Select(CreateDataSourceSelectArguments(),
                new DataSourceViewSelectCallback(OnDataSourceViewSelectCallback));

            // The PerformDataBinding method has completed.
            RequiresDataBinding = false;
            // Without this the control would rebind on a later request even though the data has
            // not changed.
            MarkAsDataBound();

            // Raise the DataBound event.
            OnDataBound(EventArgs.Empty);
        }

        void OnDataSourceViewSelectCallback(IEnumerable retrievedData)
        {
            // Call OnDataBinding only if it has not already been
            // called in the PerformSelect method.
            if (IsBoundUsingDataSourceID)
            {
                OnDataBinding(EventArgs.Empty);
            }
            // The PerformDataBinding method binds the data in the
            // retrievedData collection to elements of the data-bound control.
            PerformDataBinding(retrievedData);
        }

        protected override void PerformDataBinding(IEnumerable retrievedData)
        {
            base.PerformDataBinding(retrievedData);

            if(retrievedData != null)
            {
                // With no selection the text is cleared, so Render outputs nothing.
                if (SelectedValue.Length == 0)
                {
                    m_strCurText = "";
                }
                else
                {
                    // A value that no item matches clears the text of an earlier bind.
                    m_strCurText = "";
                    foreach (object dataItem in retrievedData)
                    {
                        string strText = "";
                        string strValue = "";
                        // Without a DataValueField, the first property TypeDescriptor reports is
                        // used. A null value counts as an empty string.
                        if (DataValueField.Length > 0)
                        {
                            strValue = DataBinder.GetPropertyValue(dataItem, DataValueField, null);
                        }
                        else
                        {
                            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(dataItem);
                            if(pdc.Count >= 1)
                            {
                                if(pdc[0].GetValue(dataItem) != null)
                                {
                                    strValue = pdc[0].GetValue(dataItem).ToString();
                                }
                            }
                        }
                        // Ordinal string match on the formatted value. For example, SelectedValue
                        // "2" matches FunctionID 2, but "02" or " 2" does not.
                        if(strValue == SelectedValue)
                        {
                            // Without a DataTextField, the text comes from the same first property
                            // as the value.
                            if (DataTextField.Length > 0)
                            {
                                strText = DataBinder.GetPropertyValue(dataItem, DataTextField, null);
                            }
                            else
                            {
                                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(dataItem);
                                if (pdc.Count >= 1)
                                {
                                    if (pdc[0].GetValue(dataItem) != null)
                                    {
                                        strText = pdc[0].GetValue(dataItem).ToString();
                                    }
                                }
                            }
                            m_strCurText = strText;
                            // Only the first matching item counts, so duplicate keys after it are
                            // ignored.
                            return;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// The text found by the last bind is kept in view state: a control marked as bound does
        /// not bind again on a postback, yet still has its text to render.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            m_strCurText = (string)ViewState["CurText"] ?? "";
        }

        protected override object SaveViewState()
        {
            ViewState["CurText"] = m_strCurText;
            return base.SaveViewState();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Empty text renders no markup at all, not even an empty span.
            if (m_strCurText.Length == 0)
            {
            }
            else
            {
                if (Page != null)
                {
                    // Throws unless the control sits inside a form with runat="server". This check
                    // applies only when there is text to show.
                    Page.VerifyRenderingInServerForm(this);
                }
                // A Label is used just to emit the text as a span. It is never added to the
                // control tree, so it keeps no view state of its own.
                Label lblContent = new Label();
                lblContent.Text = m_strCurText;
                lblContent.RenderControl(writer);
            }
        }
    }
}
