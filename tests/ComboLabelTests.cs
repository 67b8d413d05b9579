/*
 * Unit tests that bind a ComboLabel in memory and compare its rendered HTML with an expected
 * string. Render sets the data source, the value and text fields and the selected value, calls
 * DataBind, and then writes the control to a string. Between them, the tests fix four behaviours:
 * the text of the matching item is shown, the first of several matches wins, no selection or no
 * match renders nothing, and empty field names fall back to the first property.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web.UI;
using Xunit;

namespace TestComboLabel.Tests
{
    public class ComboLabelTests
    {
        /// <summary>
        /// Binds a ComboLabel to lData and returns what it renders.
        /// </summary>
        static string Render(IEnumerable lData, string strSelectedValue, string strValueField, string strTextField)
        {
            var cl = new ComboLabel();
            cl.DataSource = lData;
            cl.DataValueField = strValueField;
            cl.DataTextField = strTextField;
            cl.SelectedValue = strSelectedValue;
            cl.DataBind();
            var sw = new StringWriter();
            cl.RenderControl(new HtmlTextWriter(sw));
            return sw.ToString();
        }

        [Fact]
        public void SelectedValueRendersTheMatchingItemsText()
        {
            Assert.Equal("<span>Officer</span>", Render(TestData.GetFunctions(), "2", "FunctionID", "FunctionName"));
        }

        [Fact]
        public void FirstMatchingItemWins()
        {
            var lFuncs = new List<TestData.Functions>();
            lFuncs.Add(new TestData.Functions { FunctionID = 5, FunctionName = "First" });
            lFuncs.Add(new TestData.Functions { FunctionID = 5, FunctionName = "Second" });
            // Both items share ID 5, so the expected "First" shows that the search stops at the
            // first match.
            Assert.Equal("<span>First</span>", Render(lFuncs, "5", "FunctionID", "FunctionName"));
        }

        [Theory]
        [InlineData("")]
        [InlineData("02")]
        public void NoSelectionOrNoMatchRendersNothing(string strSelectedValue)
        {
            Assert.Equal("", Render(TestData.GetFunctions(), strSelectedValue, "FunctionID", "FunctionName"));
        }

        [Fact]
        public void WithoutFieldsTheFirstPropertyIsValueAndText()
        {
            // Members declares Name first, so Name is both what is matched and what is shown.
            Assert.Equal("<span>Three</span>", Render(TestData.GetSomeMembers(), "Three", "", ""));
        }
    }
}
