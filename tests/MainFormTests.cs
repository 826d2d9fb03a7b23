/*
 * xUnit tests drive MainForm through reflection: private fields are read by name, menu items are
 * clicked with PerformClick, and file dialogs are completed by calling the protected
 * FileDialog.OnFileOk so no dialog window opens. Each test gets its own form and temp file, and
 * Dispose removes both. Assertions check the text box, selected tab and status bar message each
 * command leaves.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using se5_data_viewer;
using Xunit;

// Windows Forms under Mono is not thread-safe: one form at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataViewer.Tests
{
	public class MainFormTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each Fact, so these initialisers give every test a fresh
		/// form and nothing carries over.
		/// </summary>
		readonly MainForm form = new MainForm();
		/// <summary>
		/// GetTempFileName creates an empty file on disk, which Dispose deletes whether or not the
		/// test wrote to it.
		/// </summary>
		readonly string path = Path.GetTempFileName();

		public void Dispose()
		{
			form.Dispose();
			File.Delete(path);
		}

		/// <summary>
		/// A misspelt name makes GetField return null, so the test fails with an exception rather
		/// than an assertion.
		/// </summary>
		T field<T>(string name)
		{
			return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		void click(string menuItem)
		{
			field<MenuItem>(menuItem).PerformClick();
		}

		/// <summary>
		/// Setting FileName and then raising FileOk lets any FileOk handler run as if the user had
		/// chosen that file.
		/// </summary>
		void choose(string dialog, string fileName)
		{
			FileDialog fileDialog = field<FileDialog>(dialog);
			fileDialog.FileName = fileName;
			typeof(FileDialog).GetMethod("OnFileOk", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(fileDialog, new object[] { new CancelEventArgs() });
		}

		TextBox text { get { return field<TextBox>("textBox1"); } }
		string status { get { return field<StatusBar>("statusBar1").Text; } }
		TabPage selectedTab { get { return field<TabControl>("tabController").SelectedTab; } }

		/// <summary>
		/// Focus only takes effect on a shown form with the source tab selected; DoEvents lets the
		/// focus change be processed before ActiveControl is checked.
		/// </summary>
		void showWithFocusInText()
		{
			form.Show();
			field<TabControl>("tabController").SelectedTab = field<TabPage>("tabSourceText");
			text.Focus();
			Application.DoEvents();
			Assert.Same(text, form.ActiveControl);
		}

		[Fact]
		public void StartBuildsMenusExampleTreeAndGrid()
		{
			string[] file = { "New File", "Open", "Save", "Save As...", "-", "Reload File", "-", "Exit" };
			Menu.MenuItemCollection fileItems = field<MenuItem>("menuItemFile").MenuItems;
			Assert.Equal(file.Length, fileItems.Count);
			for(int i = 0; i < file.Length; i++)
				Assert.Equal(file[i], fileItems[i].Text);
			Menu.MenuItemCollection editItems = field<MenuItem>("menuItemEdit").MenuItems;
			foreach(string item in new string[] { "Cut", "Find...", "Select All", "Edit Preferences..." }) {
				// Each listed item must be preceded by a separator; if an item is missing, the
				// index runs past the end and throws.
				int i = 0;
				while(editItems[i].Text != item) i++;
				Assert.Equal("-", editItems[i - 1].Text);
			}
			DataGrid grid = field<DataGrid>("dataGrid1");
			Assert.Equal("propsTable", grid.DataMember);
			Assert.Equal(3, ((DataSet)grid.DataSource).Tables["propsTable"].Rows.Count);
			TreeNodeCollection nodes = field<TreeView>("treeViewSections").Nodes;
			Assert.Equal(9, nodes.Count);
			Assert.Equal("Section 1", nodes[5].Text);
			Assert.Equal("Property 4", nodes[5].Nodes[0].Text);
			Assert.Equal("Status set.", status);
		}

		[Fact]
		public void OpenShowsFileInSourceText()
		{
			// The accented character checks that non-ASCII text survives the open unchanged.
			File.WriteAllText(path, "Name=Caf\u00e9\nSize=450");
			choose("openFileDialog1", path);
			Assert.Equal("Name=Caf\u00e9\nSize=450", text.Text);
			Assert.Same(field<TabPage>("tabSourceText"), selectedTab);
			Assert.Equal("Opened " + path, status);
		}

		[Fact]
		public void SaveWritesEditedTextToOpenedFile()
		{
			File.WriteAllText(path, "old");
			choose("openFileDialog1", path);
			text.Text = "edited";
			click("menuItemSave");
			Assert.Equal("edited", File.ReadAllText(path));
			Assert.Equal("File saved.", status);
		}

		[Fact]
		public void SaveAsWritesAndBecomesCurrentFile()
		{
			text.Text = "first";
			// Save As must also remember the path, so the later plain Save writes "second" to the
			// same file.
			choose("saveFileDialog1", path);
			Assert.Equal("first", File.ReadAllText(path));
			Assert.Equal("File saved as " + path, status);
			text.Text = "second";
			click("menuItemSave");
			Assert.Equal("second", File.ReadAllText(path));
		}

		[Fact]
		public void ReloadFileNeedsAFileAndRereadsIt()
		{
			text.Text = "unsaved";
			// No file has been opened yet, so reload must only report and leave the unsaved text
			// alone.
			click("menuItemReloadFile");
			Assert.Equal("No file to reload.", status);
			Assert.Equal("unsaved", text.Text);
			File.WriteAllText(path, "old");
			choose("openFileDialog1", path);
			// Rewriting the file after opening shows that reload reads the disk again rather than
			// reusing the opened text.
			File.WriteAllText(path, "changed on disk");
			click("menuItemReloadFile");
			Assert.Equal("changed on disk", text.Text);
			Assert.Equal("Reloaded " + path, status);
		}

		[Fact]
		public void WordWrapAndStatusBarToggleWithTheirChecks()
		{
			form.Show();
			MenuItem wordWrap = field<MenuItem>("menuItemWordWrap");
			MenuItem statusBar = field<MenuItem>("menuItemStatusBar");
			// Clicking each item once turns word wrap on and hides the status bar; a second click
			// reverses both, and each check mark must follow its state.
			wordWrap.PerformClick();
			statusBar.PerformClick();
			Assert.True(text.WordWrap && wordWrap.Checked);
			Assert.False(field<StatusBar>("statusBar1").Visible || statusBar.Checked);
			wordWrap.PerformClick();
			statusBar.PerformClick();
			Assert.False(text.WordWrap || wordWrap.Checked);
			Assert.True(field<StatusBar>("statusBar1").Visible && statusBar.Checked);
		}

		[Fact]
		public void ListViewRefusesARepeatedVariable()
		{
			DataTable table = ((DataSet)field<DataGrid>("dataGrid1").DataSource).Tables["propsTable"];
			// The table rejects a row with "Size" but accepts "Weight", and the count goes from 3
			// to 4.
			Assert.Throws<ConstraintException>(() => table.Rows.Add("Size", "1"));
			table.Rows.Add("Weight", "2");
			Assert.Equal(4, table.Rows.Count);
		}

		[Fact]
		public void ExitClosesTheWindow()
		{
			bool closed = false;
			form.Closed += delegate { closed = true; };
			form.Show();
			click("menuItemExit");
			Assert.True(closed);
		}

		[Fact]
		public void EditingCommandsActOnTheFocusedText()
		{
			showWithFocusInText();
			text.Text = "abc def";
			click("menuItemSelectAll");
			// With all selected, Delete empties the text; with an empty selection at 0 it removes
			// the next character, so "abc def" becomes "bc def".
			click("menuItemDelete");
			Assert.Equal("", text.Text);
			text.Text = "abc def";
			text.Select(0, 0);
			click("menuItemDelete");
			Assert.Equal("bc def", text.Text);
			text.Select(0, 3);
			// Cutting (0, 3) takes "bc " and leaves "def"; pasting at 3 gives "defbc "; undo
			// reverts only the paste.
			click("menuItemCut");
			Assert.Equal("def", text.Text);
			text.Select(3, 0);
			click("menuItemPaste");
			Assert.Equal("defbc ", text.Text);
			click("menuItemUndo");
			Assert.Equal("def", text.Text);
			text.Select(0, 3);
			// The date text replaces the selected "def" rather than being inserted beside it.
			click("menuItemTimeDate");
			Assert.Contains(DateTime.Now.ToShortDateString(), text.Text);
			Assert.DoesNotContain("def", text.Text);
		}

		[Fact]
		public void NewFileEmptiesTextAndForgetsTheFile()
		{
			File.WriteAllText(path, "old");
			choose("openFileDialog1", path);
			click("menuItemNewFile");
			Assert.Equal("", text.Text);
			Assert.Same(field<TabPage>("tabSourceText"), selectedTab);
			click("menuItemReloadFile");
			Assert.Equal("No file to reload.", status);
		}

		[Fact]
		public void FindNextSelectsEachMatchThenReportsTheMiss()
		{
			text.Text = "one two one";
			text.Select(0, 0);
			// Seeding lastFindText lets Find Next run without showing the Find dialog.
			typeof(MainForm).GetField("lastFindText", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, "one");
			click("menuItemFindNext");
			Assert.Equal(0, text.SelectionStart);
			Assert.Equal(3, text.SelectionLength);
			// Matches in "one two one" start at 0 and 8; a third search finds nothing after 8, so
			// the selection stays and the status reports the miss.
			click("menuItemFindNext");
			Assert.Equal(8, text.SelectionStart);
			click("menuItemFindNext");
			Assert.Equal(8, text.SelectionStart);
			Assert.Equal("Cannot find \"one\"", status);
		}

		[Fact]
		public void ReplaceAllReplacesEveryMatchOrReportsNone()
		{
			// The private replaceAll takes the search and replacement strings directly; two
			// matches report "Replaced 2", and a missing string leaves the text unchanged.
			MethodInfo replaceAll = typeof(MainForm).GetMethod("replaceAll", BindingFlags.NonPublic | BindingFlags.Instance);
			text.Text = "one two one";
			replaceAll.Invoke(form, new object[] { "one", "three" });
			Assert.Equal("three two three", text.Text);
			Assert.Equal("Replaced 2", status);
			replaceAll.Invoke(form, new object[] { "four", "five" });
			Assert.Equal("three two three", text.Text);
			Assert.Equal("Cannot find \"four\"", status);
		}
	}
}
