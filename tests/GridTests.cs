/*
 * Drives the form's grid through real keystrokes. Show displays a form and returns its first
 * control as the grid. Send runs xdotool against the window found by its title and pumps messages
 * until the keys land. Log captures the console lines written during a Send. The tests then check
 * the editor text, the cell values and the text::row::col lines that a paste produces.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using WindowsApplication45;
using Xunit;

// Each test shows a real window under Xvfb and types into it with xdotool.
public class GridTests
{
	/// <summary>
	/// DoEvents lets the form lay out before the grid is read, and the cast assumes the grid is the
	/// form's first control.
	/// </summary>
	static GridControl Show(Form form)
	{
		form.Show();
		Application.DoEvents();
		return (GridControl)form.Controls[0];
	}

	// Runs xdotool on the focused window while this thread pumps the window's messages.
	static void Send(Form form, string keys)
	{
		Process xdotool = Process.Start("xdotool", "search --sync --onlyvisible --name " + form.Text + " windowfocus --sync " + keys);
		while (!xdotool.HasExited)
			Application.DoEvents();
		// After xdotool exits, twenty 10 ms pauses, about 200 ms in all, keep pumping so that
		// queued key messages reach the grid.
		for (int i = 0; i < 20; i++)
		{
			System.Threading.Thread.Sleep(10);
			Application.DoEvents();
		}
	}

	static string[] Log(Form form, string keys)
	{
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Send(form, keys);
		return log.ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void Form1ShowsItsGridFillingTheWindowWithACurrentCell()
	{
		using (Form1 form = new Form1())
		{
			GridControl grid = Show(form);
			Assert.Equal(form.ClientSize, grid.Size);
			Assert.Equal(0, grid.CurrentCell.RowIndex);
			Assert.Equal(0, grid.CurrentCell.ColIndex);
		}
	}

	[Fact]
	public void TypingLetsInDigitsOnePointAndBackspace()
	{
		using (Form1 form = new Form1())
		{
			GridControl grid = Show(form);
			// The asserted text traces as 1 and 2 kept, a refused, the point kept, 3 kept, the
			// second point and the minus refused, and 4 kept, giving 12.34; BackSpace then leaves
			// 12.3.
			Send(form, "type 12a.3.-4");
			Send(form, "key BackSpace");
			Assert.Equal("12.3", grid.CurrentCell.Renderer.ControlText);
		}
	}

	[Theory]
	[InlineData("5")]
	[InlineData("")]
	public void CtrlVPastesOneValueIntoTheCurrentCell(string value)
	{
		using (Form1 form = new Form1())
		{
			GridControl grid = Show(form);
			Send(form, "type 12");
			Clipboard.SetData(DataFormats.Text, value);
			// The paste replaces the typed 12, and an empty clipboard still logs one line, ::0::0.
			Assert.Equal(new[] { value + "::0::0" }, Log(form, "key ctrl+v"));
			Assert.Equal(value, grid.CurrentCell.Renderer.ControlText);
		}
	}

	[Fact]
	public void CtrlVOfABlockFillsCellsFromTheCurrentOne()
	{
		using (Form1 form = new Form1())
		{
			GridControl grid = Show(form);
			Send(form, "key Right");
			Clipboard.SetText("1\t2" + Environment.NewLine + "3\t4");
			// From row 0, column 1, the two-by-two block fills rows 0 and 1 and columns 1 and 2,
			// one row after another.
			Assert.Equal(new[] { "1::0::1", "2::0::2", "3::1::1", "4::1::2" }, Log(form, "key ctrl+v"));
			Assert.Equal("1", grid.CurrentCell.Renderer.ControlText);
			Assert.Equal("4", grid[2, 1].Value);
		}
	}

	[Fact]
	public void CurrencyCellsKeepToTheSameRules()
	{
		using (Form form = new Form { Text = "Currency" })
		{
			GridControl grid = new GridControl { Dock = DockStyle.Fill };
			grid.Model.CellModels.Add("Currency", new GridTextCurrencyCellModel(grid.Model));
			grid.Model.CellType = "Currency";
			// Keeps the grid's own paste out, so only the renderer can paste.
			grid.CurrentCellKeyDown += (sender, e) => e.Handled = e.Control;
			form.Controls.Add(grid);
			Show(form);
			Send(form, "type 1a.2.");
			Send(form, "key BackSpace");
			// From 1a.2., the letter and the second point are refused, which leaves 1.2, and
			// BackSpace then leaves 1.
			Assert.Equal("1.", grid.CurrentCell.Renderer.ControlText);
			Clipboard.SetText("5");
			Send(form, "key ctrl+v");
			Assert.Equal("5", grid.CurrentCell.Renderer.ControlText);
		}
	}
}
