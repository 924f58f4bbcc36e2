/*
 * Each time the window is activated, it queries a Jet database with a join of customers, orders
 * and order details, and shows the result in two text panes. The constructor hooks the form's own
 * Activated event through the ADOPLUSDEMO property, and InitializeComponent builds the panes side
 * by side. The handler fills a DataSet and writes the SQL and the table and column names into the
 * left pane. It then writes the sorted rows into the right pane as customer and order headings
 * over product lines. An exception instead puts its text in the right pane.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ADO_PLUS_DEMO
{
    public class DataSetDemoForm : Form
    {

        [AccessedThroughProperty("ADOPLUSDEMO")]
        private Form _ADOPLUSDEMO;

        [AccessedThroughProperty("TextBox1")]
        private TextBox _TextBox1;

        [AccessedThroughProperty("Label1")]
        private Label _Label1;

        [AccessedThroughProperty("TextBox2")]
        private TextBox _TextBox2;

        [AccessedThroughProperty("Label2")]
        private Label _Label2;

        private Container components = null;
        /// <summary>
        /// Like the other control properties, this wraps its backing field, and its synchronized
        /// setter locks the form instance while assigning.
        /// </summary>
        private TextBox TextBox1
        {
            get
            {
                return this._TextBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._TextBox1 = value;
            }
        }
        private Label Label1
        {
            get
            {
                return this._Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label1 = value;
            }
        }
        /// <summary>
        /// The setter unhooks Activated from the old form before hooking the new one, so
        /// reassigning never leaves the handler attached twice.
        /// </summary>
        private Form ADOPLUSDEMO
        {
            get
            {
                return this._ADOPLUSDEMO;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (this._ADOPLUSDEMO != null)
                    this._ADOPLUSDEMO.Activated -= new EventHandler(this.ADOPLUSDEMO_Activated);
                this._ADOPLUSDEMO = value;
                if (this._ADOPLUSDEMO != null)
                    this._ADOPLUSDEMO.Activated += new EventHandler(this.ADOPLUSDEMO_Activated);
            }
        }

        [STAThread]
        public static void Main()
        {
            // Application.Run shows the form and runs its message loop until the form closes, and
            // the first activation triggers the query.
            Application.Run(new DataSetDemoForm());
        }

        /// <summary>
        /// Runs on every activation, so the query reloads each time the window regains focus.
        /// </summary>
        public void ADOPLUSDEMO_Activated(object sender, EventArgs e)
        {
            Show();
            OleDbDataAdapter _OleDbDataAdapter;
            DataSet _DataSet;
            string customerName;
            // The last-seen ids start null, so a first row with a non-empty id differs from them
            // and prints both headings.
            string lastCustomerId = null;
            string address;
            string lastOrderId = null;
            string orderLine;
            string product;
            string quantity;
            string total;
            // SELECT * over the join keeps every column of all three tables, and the row lookups
            // below address shared column names in table-qualified form such as Customers.ID.
            string sql = "SELECT * FROM (CUSTOMERS INNER JOIN ORDERS ON CUSTOMERS.ID = ORDERS.CUSTOMERID) ";
            sql += "INNER JOIN ORDERDETAILS ON ORDERS.ID = ORDERDETAILS.ORDERID";
            _DataSet = new DataSet();
            // The database file is looked up in the executable's folder, where the build puts it.
            _OleDbDataAdapter = new OleDbDataAdapter(sql, "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "\\Sample.mdb");
            try
            {
                TextBox2.Text = "";
                // Plain assignment rather than += makes each activation replace the previous
                // output instead of appending to it.
                TextBox1.Text = "Original SQL Statement (from Connected ADODataSetCommand Object): " + sql + "\r\n\r\n";
                // Fill creates a single table with this name in the new DataSet, so Tables[0]
                // below is that table.
                _OleDbDataAdapter.Fill(_DataSet, "Customers and Orders");
                TextBox1.Text += "Disconnected DataSet Object Properties: \r\n";
                TextBox1.Text = TextBox1.Text + "TableCount = " + StringType.FromInteger(_DataSet.Tables.Count) + "\r\n";
                TextBox1.Text = TextBox1.Text + "ColumnCount = " + StringType.FromInteger(_DataSet.Tables[0].Columns.Count) + "\r\n";
                foreach (DataTable table in _DataSet.Tables)
                {
                    TextBox1.Text = TextBox1.Text + "TableName = " + table.TableName + "\r\n";
                    foreach (DataColumn column in table.Columns)
                    {
                        TextBox1.Text = TextBox1.Text + "Column Name = " + column.ColumnName + "\r\n";
                    }
                }
                // The values pane stays hidden until the query has produced a table or failed.
                TextBox2.Visible = true;
                // Rows come back sorted by customer ID, then order ID. The brackets are needed
                // because these column names contain a dot.
                foreach (DataRow row in _DataSet.Tables[0].Select("", "[Customers.ID], [Orders.ID]"))
                {
                    // The join returns one row per order line in the provider's order; sorted by
                    // customer and order, the header prints whenever the id differs from the
                    // previous row, so each customer and each order is headed once.
                    if (StringType.StrCmp(row["Customers.Id"].ToString(), lastCustomerId, false) != 0)
                    {
                        lastCustomerId = row["Customers.ID"].ToString();
                        customerName = "Customer Name: " + row["Name"].ToString() + "\r\n";
                        address = "Address: " + row["Address"].ToString() + "\r\n\r\n";
                        TextBox2.Text += customerName + address;
                    }
                    // The same change test applies to orders, and the sort nests it inside each
                    // customer: for example, order ids 7, 7, 8 under one customer give headings
                    // for 7 and 8 only.
                    if (StringType.StrCmp(row["Orders.Id"].ToString(), lastOrderId, false) != 0)
                    {
                        lastOrderId = row["Orders.Id"].ToString();
                        orderLine = "Order ID: " + lastOrderId + "\r\n\r\n";
                        TextBox2.Text += orderLine;
                    }
                    product = "Product: " + row["Product Name"].ToString() + "\r\n";
                    quantity = "Quantity: " + row["Quantity"].ToString() + "\r\n";
                    // FormatCurrency turns the text into a number and formats it for the current
                    // culture, so a stored 12.5 shows as $12.50 under en-US.
                    total = "Total: " + Strings.FormatCurrency(row["Total Price"].ToString()) + "\r\n\r\n";
                    TextBox2.Text += product + quantity + total;
                }
                _DataSet.Dispose();
                _OleDbDataAdapter.Dispose();
            }
            catch (Exception ex)
            {
                // SetProjectError and ClearProjectError keep the Visual Basic Err object in step
                // with the caught exception. The full exception text, including the stack trace,
                // fills the right pane.
                ProjectData.SetProjectError(ex);
                TextBox2.Text = ex.ToString();
                TextBox2.Visible = true;
                ProjectData.ClearProjectError();
            }
        }
        private Label Label2
        {
            get
            {
                return this._Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label2 = value;
            }
        }
        private TextBox TextBox2
        {
            get
            {
                return this._TextBox2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._TextBox2 = value;
            }
        }

        public DataSetDemoForm()
        {
            // Assigning the form to ADOPLUSDEMO subscribes its Activated event before the window
            // is first shown.
            this.ADOPLUSDEMO = this;
            this.InitializeComponent();
        }
        /// <summary>
        /// Disposes the form through the base class, then the components container if one exists.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
            if (this.components != null)
                this.components.Dispose();
        }

        /// <summary>
        /// Places the schema pane on the left and the values pane on the right, which starts
        /// hidden. SuspendLayout and ResumeLayout batch the layout work while the controls are set
        /// up.
        /// </summary>
        private void InitializeComponent()
        {
            this.Label1 = new Label();
            this.Label2 = new Label();
            this.TextBox2 = new TextBox();
            this.TextBox1 = new TextBox();
            this.SuspendLayout();
            this.Label1.AutoSize = true;
            this.Label1.Location = new Point(0, 8);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(190, 13);
            this.Label1.TabIndex = 1;
            this.Label1.Text = "DataAdapter and DataSet Properties";
            this.Label2.AutoSize = true;
            this.Label2.Location = new Point(312, 8);
            this.Label2.Name = "Label2";
            this.Label2.Size = new Size(83, 13);
            this.Label2.TabIndex = 3;
            this.Label2.Text = "DataSet Values";
            this.TextBox2.Location = new Point(312, 24);
            this.TextBox2.Multiline = true;
            this.TextBox2.Name = "TextBox2";
            this.TextBox2.ScrollBars = ScrollBars.Vertical;
            this.TextBox2.Size = new Size(328, 264);
            this.TextBox2.TabIndex = 2;
            this.TextBox2.Text = "";
            this.TextBox2.Visible = false;
            this.TextBox1.Location = new Point(0, 24);
            this.TextBox1.Multiline = true;
            this.TextBox1.Name = "TextBox1";
            this.TextBox1.ScrollBars = ScrollBars.Vertical;
            this.TextBox1.Size = new Size(304, 264);
            this.TextBox1.TabIndex = 0;
            this.TextBox1.Text = "";
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(656, 365);
            this.Controls.AddRange(new Control[]
            {
        this.Label2,
        this.Label1,
        this.TextBox2,
        this.TextBox1
            });
            this.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Bold);
            this.Name = "ADOPLUSDEMO";
            this.Text = "ADO.NET Simple Example";
            this.ResumeLayout(false);
        }
    }
}
