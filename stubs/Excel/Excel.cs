// A stand-in for the spreadsheet host (Excel) and its add-in interop types, written from the add-in's callers:
// only the members they call, over an in-memory workbook.
using System;
using System.Collections.Generic;

namespace Extensibility
{
    public enum ext_ConnectMode { ext_cm_AfterStartup = 0, ext_cm_Startup = 1 }
    public enum ext_DisconnectMode { ext_dm_HostShutdown = 0, ext_dm_UserClosed = 1 }

    public interface IDTExtensibility2
    {
        void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref System.Array custom);
        void OnDisconnection(ext_DisconnectMode disconnectMode, ref System.Array custom);
        void OnAddInsUpdate(ref System.Array custom);
        void OnStartupComplete(ref System.Array custom);
        void OnBeginShutdown(ref System.Array custom);
    }
}

namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility { string GetCustomUI(string ribbonId); }
    public interface IRibbonControl { string Id { get; } }
}

namespace Microsoft.Office.Interop.Excel
{
    public class _Application
    {
        public string Name = "Excel", Version = "16.0", OperatingSystem = System.Environment.OSVersion.ToString();
        public bool ScreenUpdating = true, EnableEvents = true;
        public Workbooks Workbooks { get; } = new Workbooks();
        public Sheets Sheets { get { return Workbooks.Active.Sheets; } }
        public Window ActiveWindow { get { return new Window(Workbooks); } }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> Items = new List<Workbook>();
        internal Workbook Active { get { return Items[Items.Count - 1]; } }
        /// <summary>
        /// Ignores the template argument, unlike Excel, which builds the new workbook from a given
        /// template.
        /// </summary>
        public Workbook Add(object template)
        {
            // A new workbook holds three sheets, Sheet1 to Sheet3, as the host makes it by default.
            var book = new Workbook();
            for (int i = 1; i <= 3; i++) book.Sheets.Items.Add(new Worksheet(book.Sheets) { Name = "Sheet" + i });
            Items.Add(book);
            return book;
        }
    }

    public class Workbook { public Sheets Sheets { get; } = new Sheets(); }

    public class Window
    {
        private readonly Workbooks books;
        internal Window(Workbooks books) { this.books = books; }
        /// <summary>
        /// Ignores saveChanges and drops the most recently added workbook, whereas Excel saves or
        /// discards by the argument and closes the active window.
        /// </summary>
        public void Close(object saveChanges) { books.Items.Remove(books.Active); }
    }

    public class Sheets
    {
        internal readonly List<Worksheet> Items = new List<Worksheet>();
        public int Count { get { return Items.Count; } }
        /// <summary>
        /// Takes only a 1-based number, so a sheet name, which Excel accepts, fails the int cast
        /// here.
        /// </summary>
        public object this[object index] { get { return Items[(int)index - 1]; } }
        /// <summary>Adds a sheet in front of the others, as the host adds it before the active sheet.</summary>
        public object Add(object before, object after, object count, object type)
        {
            // Ignores before, after, count and type, unlike Excel, which uses them to place the
            // new sheet and to add several.
            var sheet = new Worksheet(this) { Name = "Sheet" + (Items.Count + 1) };
            Items.Insert(0, sheet);
            return sheet;
        }
    }

    public class Worksheet
    {
        private readonly Sheets sheets;
        internal readonly Dictionary<(int, int), object> Values = new Dictionary<(int, int), object>();
        internal Worksheet(Sheets sheets) { this.sheets = sheets; Cells = new Range(this, 1, 1, 1, 1); Range = Cells; }
        public string Name { get; set; }
        public Range Cells { get; }
        public Range Range { get; }
        /// <summary>Like the host, refuses to delete the last sheet of a workbook.</summary>
        public void Delete()
        {
            if (sheets.Items.Count == 1) throw new System.Runtime.InteropServices.COMException("A workbook must contain at least one visible worksheet.");
            sheets.Items.Remove(this);
        }
    }

    public class Font { public object Bold { get; set; } }

    public class Range
    {
        internal readonly Worksheet Sheet;
        internal readonly int Row, Column, LastRow, LastColumn;
        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn)
        {
            Sheet = sheet; Row = row; Column = column; LastRow = lastRow; LastColumn = lastColumn;
        }
        /// <summary>A cell by row and column, or the span between two cells.</summary>
        public Range this[object a, object b]
        {
            get
            {
                if (a is Range from && b is Range to)
                    return new Range(Sheet, from.Row, from.Column, to.Row, to.Column);
                return new Range(Sheet, Convert.ToInt32(a), Convert.ToInt32(b), Convert.ToInt32(a), Convert.ToInt32(b));
            }
        }
        public Font Font { get; } = new Font();
        public Range Columns { get { return this; } }
        public object AutoFit() { return true; }
        public object Value2
        {
            // Reads only the top-left cell, where Excel returns a two-dimensional array for a
            // range of several cells.
            get { Sheet.Values.TryGetValue((Row, Column), out object value); return value; }
            set
            {
                var array = value as System.Array;
                for (int r = Row; r <= LastRow; r++)
                    for (int c = Column; c <= LastColumn; c++)
                        Sheet.Values[(r, c)] = array == null ? value : array.GetValue(r - Row, c - Column);
            }
        }
    }
}
