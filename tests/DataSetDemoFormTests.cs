using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ADO_PLUS_DEMO;
using Xunit;

public class DataSetDemoFormTests
{
    // The program's own form, activated as a window manager would: the constructor's
    // subscription runs the load.
    private class ActivatedForm : DataSetDemoForm
    {
        public void RaiseActivated()
        {
            OnActivated(EventArgs.Empty);
        }

        public TextBox Pane(string name)
        {
            return (TextBox)Controls[name];
        }
    }

    [Fact]
    public void ActivatingLoadsPropertiesAndValuesEachOnce()
    {
        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        // Started from another folder, the program still finds its own Sample.mdb.
        string folder = Environment.CurrentDirectory;
        Environment.CurrentDirectory = Path.GetTempPath();
        using (ActivatedForm form = new ActivatedForm())
        {
            form.RaiseActivated();
            form.RaiseActivated();
            Environment.CurrentDirectory = folder;
            string properties = form.Pane("TextBox1").Text;
            Assert.Contains("TableCount = 1\r\nColumnCount = 9\r\n", properties);
            Assert.Contains("Column Name = CUSTOMERS.ID\r\n", properties);
            Assert.Contains("Column Name = ORDERS.ID\r\n", properties);
            TextBox values = form.Pane("TextBox2");
            Assert.True(values.Visible);
            Assert.Contains("Customer Name: Ann Baker\r\nAddress: 12 Elm Street, Springfield\r\n", values.Text);
            Assert.Contains("Product: Gizmo\r\nQuantity: 3\r\nTotal: $31.47\r\n", values.Text);
            Assert.Single(Regex.Matches(values.Text, "Customer Name: Ann Baker"));
            Assert.Single(Regex.Matches(values.Text, "Order ID: 101\r\n"));
        }
    }

    [Fact]
    public void MissingDatabaseShowsTheErrorInTheValuesPane()
    {
        string database = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.mdb");
        File.Move(database, database + ".aside");
        try
        {
            using (ActivatedForm form = new ActivatedForm())
            {
                form.RaiseActivated();
                TextBox values = form.Pane("TextBox2");
                Assert.True(values.Visible);
                Assert.Contains("Exception", values.Text);
            }
        }
        finally
        {
            File.Move(database + ".aside", database);
        }
    }
}
