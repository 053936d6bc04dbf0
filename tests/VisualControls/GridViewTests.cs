/*
 * Checks the grid control and its view against a list of four channel objects. It covers columns
 * generated from public properties, focus events, the auto filter row and column filters, and the
 * filter toggle in a design grid's column menu. Each test gets a fresh form hosting the grid,
 * which Dispose closes, and the WinForms collection keeps these tests from running in parallel
 * with the other classes of that collection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CALVETIX.Visual.Controls;
using DevExpress.XtraGrid.Columns;
using Xunit;

namespace CALVETIX.Tests.VisualControls
{
    [Collection("WinForms")]
    public class GridViewTests : IDisposable
    {
        public class Channel
        {
            public string Name { get; set; }
            public double Rate { get; set; }
            public bool Active { get; set; }
        }

        /// <summary>
        /// Two names start with Speed, two end in ure and three rates exceed 5, and the filter test
        /// relies on these counts.
        /// </summary>
        private readonly List<Channel> channels = new List<Channel>
        {
            new Channel { Name = "Speed", Rate = 100, Active = true },
            new Channel { Name = "Temperature", Rate = 1, Active = false },
            new Channel { Name = "SpeedFront", Rate = 50, Active = true },
            new Channel { Name = "Pressure", Rate = 10, Active = true },
        };

        private readonly Form host = new Form { Size = new Size(600, 400) };
        private readonly IPEGrid grid = new IPEGrid { Dock = DockStyle.Fill };
        private readonly IPEGridView view;

        public GridViewTests()
        {
            host.Controls.Add(grid);
            host.Show();
            // MainView is cast to the project's view type, which all the tests use.
            view = (IPEGridView)grid.MainView;
            grid.DataSource = channels;
            Ui.DoEvents();
        }

        public void Dispose()
        {
            host.Dispose();
        }

        [Fact]
        public void ColumnsComeFromDataSource()
        {
            Assert.Equal(new[] { "Name", "Rate", "Active" }, view.Columns.Cast<GridColumn>().Select(c => c.FieldName).ToArray());
            Assert.Equal(4, view.RowCount);
            Assert.Equal("Temperature", view.GetRowCellValue(1, "Name"));
            // Cells can be read by field name or by column object, and Rate comes back as the
            // object's double.
            Assert.Equal(50.0, view.GetRowCellValue(2, view.Columns["Rate"]));
        }

        [Fact]
        public void FocusedRowIsReportedAndRead()
        {
            int reported = -1;
            view.FocusedRowChanged += (s, e) => reported = e.FocusedRowHandle;
            // The row handle equals the list index here because no sorting or filtering is active.
            view.FocusedRowHandle = 3;
            Assert.Equal(3, reported);
            Assert.Same(channels[3], view.GetFocusedRow());
            Assert.Equal("Pressure", view.GetFocusedRowCellValue("Name"));
        }

        [Fact]
        public void ColumnFilterKeepsMatchingRows()
        {
            // The auto filter row: a plain text finds names starting with it ...
            view.SetAutoFilterValue(view.Columns["Name"], "Speed");
            Assert.Equal(2, view.RowCount);
            Assert.Equal(new[] { "Speed", "SpeedFront" }, Enumerable.Range(0, view.RowCount).Select(i => (string)view.GetRowCellValue(i, "Name")).ToArray());

            // ... and with a leading '*', names containing it.
            view.SetAutoFilterValue(view.Columns["Name"], "*ure");
            Assert.Equal(new[] { "Temperature", "Pressure" }, Enumerable.Range(0, view.RowCount).Select(i => (string)view.GetRowCellValue(i, "Name")).ToArray());

            // A filter on another column narrows further; clearing gives all rows back.
            view.Columns["Rate"].FilterInfo = new ColumnFilterInfo("[Rate] > 5");
            // Rate > 5 on top of the *ure name filter leaves only Pressure (10), and Temperature
            // (1) drops out.
            Assert.Equal(1, view.RowCount);
            Assert.Equal("Pressure", view.GetRowCellValue(0, "Name"));
            // Clearing removes the name filter and the rate filter together.
            view.ClearColumnsFilter();
            Assert.Equal(4, view.RowCount);
        }

        /// <summary>
        /// In the column menu of a grid tagged for design whose filter row the user can hide, the
        /// per-column filter toggle switches only the column's filtering: the filter row and the
        /// filters stay.
        /// </summary>
        [Fact]
        public void ColumnMenuFilterToggleOfADesignGridSwitchesOnlyTheColumnsFilter()
        {
            view.OptionsView.UserCanHideFilterRow = true;
            view.OptionsView.ShowAutoFilterRow = true;
            grid.Tag = "Design";
            view.SetAutoFilterValue(view.Columns["Name"], "Speed");
            var menu = new RALVAZAGridViewColumnMenu(view);
            menu.Init(view.Columns["Rate"]);

            var toggles = menu.Items.Where(i => Equals(i.Tag, DevExpress.XtraGrid.Localization.GridStringId.FilterClearFilter)).ToArray();
            // Two menu items carry the clear-filter tag, and the second is the per-column toggle,
            // clicked here for the Rate column.
            Assert.Equal(2, toggles.Length);
            toggles[1].PerformClick();

            // Rate's filtering is switched off, the filter row still shows, and the Speed name
            // filter still keeps two rows.
            Assert.False(view.Columns["Rate"].OptionsFilter.AllowFilter);
            Assert.True(view.OptionsView.ShowAutoFilterRow);
            Assert.Equal(2, view.RowCount);
        }
    }
}
