/*
 * Builds a two-sheet .xls workbook with NPOI and sends it as a download. ToBytes writes one sheet
 * of the TSheet rows, then a second sheet of all their TDetail items, which it gathers from
 * TSheet's List<TDetail> property. Write lays out each sheet by reflection, and Name reads the
 * ExcelColumn text for sheet and header names, so both types must carry that attribute on the
 * class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using MIDENIA.Excel.Columns;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace MIDENIA.Excel
{
    /// <summary>
    /// 以Excel文件（.xls）下载的结果：第一个工作表为各行TSheet，第二个为各行的明细（TSheet中List&lt;TDetail&gt;的属性）；
    /// 列为标记了ExcelColumn的属性
    /// </summary>
    public class ExcelResult<TSheet, TDetail> : ActionResult
    {
        private readonly List<TSheet> _rows;

        public ExcelResult(List<TSheet> rows)
        {
            _rows = rows;
        }

        public string FileName
        {
            // Recomputed from the local clock on each read, to the second, so the name can change
            // between reads.
            get { return DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls"; }
        }

        public override void ExecuteResult(ControllerContext context)
        {
            var response = context.HttpContext.Response;
            response.ContentType = "application/vnd.ms-excel";
            response.AddHeader("Content-Disposition", "attachment; filename=" + FileName);
            byte[] bytes = ToBytes();
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Excel文件的内容
        /// </summary>
        public byte[] ToBytes()
        {
            var workbook = new HSSFWorkbook();
            // Throws if TSheet has no property of exactly type List<TDetail>; if there are
            // several, the first one found is used.
            PropertyInfo details = typeof(TSheet).GetProperties().First(p => p.PropertyType == typeof(List<TDetail>));
            Write(workbook, _rows);
            // Flattens every row's detail list into one list, and a null list counts as empty. For
            // example, orders with 3 and 0 products give 3 detail rows.
            Write(workbook, _rows.SelectMany(r => (List<TDetail>)details.GetValue(r, null) ?? new List<TDetail>()).ToList());
            using (var stream = new MemoryStream())
            {
                workbook.Write(stream);
                return stream.ToArray();
            }
        }

        private static void Write<T>(IWorkbook workbook, List<T> rows)
        {
            // Only properties marked ExcelColumn become columns; unmarked ones, such as the detail
            // list itself, are skipped.
            var columns = typeof(T).GetProperties().Where(p => p.IsDefined(typeof(ExcelColumnAttribute), true)).ToList();
            ISheet sheet = workbook.CreateSheet(Name(typeof(T)));
            IRow header = sheet.CreateRow(0);
            for (int i = 0; i < columns.Count; i++)
            {
                header.CreateCell(i).SetCellValue(Name(columns[i]));
            }
            for (int r = 0; r < rows.Count; r++)
            {
                // Row 0 holds the headers, so data row r goes to sheet row r + 1.
                IRow row = sheet.CreateRow(r + 1);
                for (int i = 0; i < columns.Count; i++)
                {
                    object value = columns[i].GetValue(rows[r], null);
                    // int and decimal values become numeric cells. Everything else, dates
                    // included, is written as text, and null becomes an empty string.
                    if (value is decimal || value is int)
                    {
                        row.CreateCell(i).SetCellValue(Convert.ToDouble(value));
                    }
                    else
                    {
                        row.CreateCell(i).SetCellValue(Convert.ToString(value));
                    }
                }
            }
        }

        private static string Name(MemberInfo member)
        {
            // Throws if the member lacks ExcelColumn.
            return ((ExcelColumnAttribute)member.GetCustomAttributes(typeof(ExcelColumnAttribute), true).First()).Name;
        }
    }
}
