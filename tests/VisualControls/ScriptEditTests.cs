/*
 * Tests IPEScriptEdit. The editor is docked in a form that is shown in the constructor, and each
 * test gets a new pair. ClickMenu walks the editor's tool strips by caption and clicks the last
 * entry of the path. Tests then find the forms it opened in Application.OpenForms and fill or read
 * their controls by name. Dispose closes every form except the host before disposing the host, so
 * each test sees only its own dialogs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CALVETIX.Visual.Controls;
using Xunit;

namespace CALVETIX.Tests.VisualControls
{
    [Collection("WinForms")]
    public class ScriptEditTests : IDisposable
    {
        private const string Script = "a = 1\nb = a + 1\nprint(a, b)\n";
        private readonly Form host = new Form { Size = new Size(700, 500) };
        private readonly IPEScriptEdit edit = new IPEScriptEdit(LexerType.Python) { Dock = DockStyle.Fill };

        public ScriptEditTests()
        {
            host.Controls.Add(edit);
            host.Show();
            Ui.DoEvents();
        }

        public void Dispose()
        {
            // Closing the find/replace or results forms left open keeps the Single lookups in the
            // next test from finding more than one.
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f != host).ToArray())
            {
                form.Dispose();
            }
            host.Dispose();
        }

        /// <summary>Clicks the menu entries along the path (for example "Edit", "Find &amp; Replace").</summary>
        private void ClickMenu(params string[] path)
        {
            // The search starts from the items of every tool strip inside the editor.
            IEnumerable<ToolStripItem> items = Ui.All<ToolStrip>(edit).SelectMany(s => s.Items.Cast<ToolStripItem>());
            ToolStripItem item = null;
            foreach (string name in path)
            {
                // First throws when no entry has the caption, which fails the test.
                item = items.First(i => i.Text == name);
                // Descends into a drop-down's items. An entry without a drop-down leaves nothing
                // to search further.
                items = (item as ToolStripDropDownItem)?.DropDownItems.Cast<ToolStripItem>() ?? Enumerable.Empty<ToolStripItem>();
            }
            item.PerformClick();
            Ui.DoEvents();
        }

        [Fact]
        public void ScriptTextIsSetAndReadBack()
        {
            edit.ScriptText = Script;
            // The editor may return CRLF line breaks, so they are turned back into LF before
            // comparing.
            Assert.Equal(Script, edit.ScriptText.Replace("\r\n", "\n"));
            edit.CursorPosition = 4;
            Assert.Equal(4, edit.CursorPosition);
        }

        [Fact]
        public void FindAndReplaceReplacesEveryWholeWord()
        {
            edit.ScriptText = Script;
            edit.EnableStaticMenu = true;
            // The menu configuration is set before any menu entry is clicked.
            edit.SetMenuConfig(new RALVAZAScriptEditMenuConfiguration());

            ClickMenu("Edit", "Find & Replace");
            // The form is found by its type name.
            var find = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "RALVAZAScriptEditFindReplaceForm");
            Assert.True(find.Visible);

            // On the replace page: what to find, what to put instead, whole words only.
            var pages = Ui.All<TabControl>(find).Single();
            // Switches to the tab whose caption is "Replace".
            pages.SelectedIndex = pages.TabPages.Cast<TabPage>().ToList().FindIndex(p => p.Text == "Replace");
            Ui.DoEvents();
            find.Controls.Find("comboFindR", true).Single().Text = "a";
            find.Controls.Find("comboReplace", true).Single().Text = "count";
            ((IPECheckEdit)find.Controls.Find("cbWholeWordR", true).Single()).Checked = true;
            ((IPEButton)find.Controls.Find("btnReplaceAll", true).Single()).PerformClick();

            // All three occurrences of the word "a" are replaced with "count".
            Assert.Equal("count = 1\nb = count + 1\nprint(count, b)\n", edit.ScriptText.Replace("\r\n", "\n"));
        }

        [Fact]
        public void SyntaxCheckResultsAreListed()
        {
            edit.ScriptText = Script;
            edit.EnableStaticMenu = true;
            edit.ExecuteSyntaxCheck = () => new List<IScriptEditSyntaxCheckResult>
            {
                new RALVAZAScriptEditSyntaxCheckResult { Line = 1, Message = "name 'c' is not defined" },
                new RALVAZAScriptEditSyntaxCheckResult { Line = -1, Message = "1 error" },
            };
            edit.SetMenuConfig(new RALVAZAScriptEditMenuConfiguration());
            Assert.True(edit.SyntaxCheckAvailable);

            ClickMenu("Syntax check");
            var results = Application.OpenForms.OfType<RALVAZAScriptEditSyntaxCheckResultsForm>().Single();
            Assert.True(results.Visible);
            string listed = Ui.All<ScintillaNET.Scintilla>(results).First().Text.Replace("\r\n", "\n");
            Assert.Equal("Line 2: name 'c' is not defined\n1 error\n", listed);
        }

        [Fact]
        public void BlockCommentOfLineKeepsLfLineBreak()
        {
            // With no single-line prefix set, commenting wraps the line in the block markers.
            edit.SetCommentPrefixSingleLine(null);
            edit.SetCommentPrePostfixMultiLine("/*", "*/");
            edit.ScriptText = "a = 1\nb = 2\n";
            edit.CursorPosition = 0;
            edit.CommentSelectedLines(true);
            // The text is compared without normalising line breaks, so the LF after the comment
            // must stay LF.
            Assert.Equal("/* a = 1 */\nb = 2\n", edit.ScriptText);
        }
    }
}
