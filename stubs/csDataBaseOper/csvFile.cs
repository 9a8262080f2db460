/*
 * Stand-in for the outside csDataBaseOper library, which no package registry serves: only the two
 * members that FileOperation calls, doing the real work on comma-separated text files.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace csDataBaseOper
{
    public class csvFile
    {
        /// <summary>
        /// Reads every line of the file as a row of string columns; the header line is row 0.
        /// </summary>
        public DataTable OpenCSV(string path)
        {
            DataTable table = new DataTable();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] fields = line.Split(',');
                while (table.Columns.Count < fields.Length)
                    table.Columns.Add();
                table.Rows.Add(fields);
            }
            return table;
        }
    }
}

namespace csFileClass2
{
    public class csvFile
    {
        /// <summary>
        /// Writes the column names, then one line a row, creating or replacing the file; false when
        /// it can't be written.
        /// </summary>
        public bool SaveCSV(DataTable table, string path)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(path, false))
                {
                    sw.WriteLine(string.Join(",", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                    foreach (DataRow row in table.Rows)
                        sw.WriteLine(string.Join(",", row.ItemArray));
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
