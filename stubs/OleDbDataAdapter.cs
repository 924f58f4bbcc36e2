// Stand-in for System.Data.OleDb.OleDbDataAdapter with the Jet OLE DB provider: Mono does not
// implement OleDb and Jet exists only on Windows. It hands the query to SQLite through
// Mono.Data.Sqlite, so the Data Source it opens is an SQLite file. Only the members that the
// form calls are here; being in the program's own source, it takes the place of System.Data's.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbDataAdapter
    {
        private string selectCommandText;
        private string selectConnectionString;

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            this.selectCommandText = selectCommandText;
            this.selectConnectionString = selectConnectionString;
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            DbConnectionStringBuilder jet = new DbConnectionStringBuilder();
            jet.ConnectionString = selectConnectionString;
            SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
            sqlite.DataSource = ((string)jet["Data Source"]).Replace('\\', Path.DirectorySeparatorChar);
            sqlite.FailIfMissing = true;
            DataTable table = new DataTable(srcTable);
            using (SqliteConnection connection = new SqliteConnection(sqlite.ConnectionString))
            {
                connection.Open();
                using (SqliteCommand command = new SqliteCommand(selectCommandText, connection))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    DataTable schema = reader.GetSchemaTable();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // Jet names a column that occurs more than once after its table.
                        string name = reader.GetName(i);
                        if (schema.Select("ColumnName = '" + name.Replace("'", "''") + "'").Length > 1)
                            name = schema.Rows[i]["BaseTableName"] + "." + name;
                        table.Columns.Add(name, reader.GetFieldType(i));
                    }
                    object[] values = new object[reader.FieldCount];
                    while (reader.Read())
                    {
                        reader.GetValues(values);
                        table.Rows.Add(values);
                    }
                }
            }
            dataSet.Tables.Add(table);
            return table.Rows.Count;
        }

        public void Dispose()
        {
        }
    }
}
