// Stand-in for the maker's library PrinoVex (class Util), which can't be had: alerts, the licence check and
// the CSV export that the program calls.
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrinoVex.Gadgets;

namespace PrinoVex
{
    public static class Util
    {
        /// <summary>Shows a message box with the brand and title as its caption; returns the answer.</summary>
        public static DialogResult ShowAlert(string p_strBrand, string p_strTitle, string p_strMessage, Choice p_objChoice, IconType p_objIcon)
        {
            return MessageBox.Show(p_strMessage, p_strBrand + " " + p_strTitle,
                p_objChoice == Choice.YESNO ? MessageBoxButtons.YesNo : MessageBoxButtons.OK,
                p_objIcon == IconType.QUESTION ? MessageBoxIcon.Question : MessageBoxIcon.Information);
        }

        /// <summary>Shows a message box with the title as its caption; returns the answer.</summary>
        public static DialogResult ShowAlert(string p_strTitle, string p_strMessage, Choice p_objChoice)
        {
            return MessageBox.Show(p_strMessage, p_strTitle,
                p_objChoice == Choice.YESNO ? MessageBoxButtons.YesNo : MessageBoxButtons.OK, MessageBoxIcon.Question);
        }

        /// <summary>The licence check. This stand-in has no licence to check, so it always answers demo.</summary>
        public static bool IsFullVersion()
        {
            return false;
        }

        /// <summary>Writes the table to the file as CSV, with the column names as the first row when asked.</summary>
        public static void CreateCSVFile(DataTable p_objTable, string p_strPath, bool p_blHeader)
        {
            using (StreamWriter objWriter = new StreamWriter(p_strPath, false))
            {
                if (p_blHeader)
                {
                    objWriter.WriteLine(CsvLine(p_objTable.Columns.Cast<DataColumn>().Select(objColumn => objColumn.ColumnName)));
                }
                foreach (DataRow objRow in p_objTable.Rows)
                {
                    objWriter.WriteLine(CsvLine(objRow.ItemArray));
                }
            }
        }

        /// <summary>The values as one CSV line.</summary>
        private static string CsvLine(IEnumerable<object> p_objValues)
        {
            return string.Join(",", p_objValues.Select(objValue => CsvField(objValue.ToString())));
        }

        /// <summary>Quotes a field that holds a comma, a quote or a line break, doubling its quotes.</summary>
        private static string CsvField(string p_strValue)
        {
            if (p_strValue.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
            {
                return p_strValue;
            }
            return "\"" + p_strValue.Replace("\"", "\"\"") + "\"";
        }
    }
}
