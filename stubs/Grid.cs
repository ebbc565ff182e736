// Stand-in for the grid library that src/Form1.cs imports, which can't be had here: only the members
// the form and its cell type use, on Windows Forms' own DataGridView.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
	/// <summary>
	/// GridDragDropFlags has no members in this stub, whereas Syncfusion's enum defines flags such
	/// as Text and Styles.
	/// </summary>
	public enum GridDragDropFlags { }

	public enum GridSerializeCellsBehavior { }

	public class GridPasteCellTextEventArgs : EventArgs
	{
		public GridPasteCellTextEventArgs(string text, int rowIndex, int colIndex)
		{
			Text = text;
			RowIndex = rowIndex;
			ColIndex = colIndex;
		}

		public string Text { get; }
		public int RowIndex { get; }
		public int ColIndex { get; }
	}

	public delegate void GridPasteCellTextEventHandler(object sender, GridPasteCellTextEventArgs e);

	public class GridStyleInfo { }

	public class GridControl : GridControlBase
	{
		public GridSerializeCellsBehavior SerializeCellsBehavior { get; set; }
		public bool SmartSizeBox { get; set; }
		public bool UseRightToLeftCompatibleTextBox { get; set; }
	}

	public class GridControlBase : DataGridView
	{
		readonly Dictionary<GridCellModelBase, GridCellRendererBase> renderers = new Dictionary<GridCellModelBase, GridCellRendererBase>();

		public GridControlBase()
		{
			// This stub fixes the grid at four columns and eight rows, whereas Syncfusion's
			// GridControl takes its size from its RowCount and ColCount properties.
			ColumnCount = 4;
			RowCount = 8;
			AllowUserToAddRows = false;
			EditMode = DataGridViewEditMode.EditOnEnter;
			Model = new GridModel(this);
			CurrentCell = new GridCurrentCell(this);
		}

		public event KeyPressEventHandler CurrentCellKeyPress;
		public event KeyEventHandler CurrentCellKeyDown;
		public event GridPasteCellTextEventHandler PasteCellText;

		public GridModel Model { get; }
		public new GridCurrentCell CurrentCell { get; }

		// The renderer of the grid's cell type, made once per cell model.
		internal GridCellRendererBase Renderer
		{
			get
			{
				GridCellModelBase model = Model.CellModels[Model.CellType];
				GridCellRendererBase renderer;
				if (!renderers.TryGetValue(model, out renderer))
					renderers[model] = renderer = model.CreateRenderer(this);
				return renderer;
			}
		}

		internal void RaiseCurrentCellKeyPress(KeyPressEventArgs e) { CurrentCellKeyPress?.Invoke(this, e); }
		internal void RaiseCurrentCellKeyDown(KeyEventArgs e) { CurrentCellKeyDown?.Invoke(this, e); }

		internal void PasteCell(string text, int rowIndex, int colIndex)
		{
			PasteCellText?.Invoke(this, new GridPasteCellTextEventArgs(text, rowIndex, colIndex));
			this[colIndex, rowIndex].Value = text;
		}

		protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
		{
			e.Control.KeyPress -= EditorKeyPress;
			e.Control.KeyPress += EditorKeyPress;
			e.Control.KeyDown -= EditorKeyDown;
			e.Control.KeyDown += EditorKeyDown;
			base.OnEditingControlShowing(e);
		}

		void EditorKeyPress(object sender, KeyPressEventArgs e)
		{
			Renderer.OnKeyPress(e);
		}

		void EditorKeyDown(object sender, KeyEventArgs e)
		{
			Renderer.OnKeyDown(e);
			if (!e.Handled && e.KeyData == (Keys.Control | Keys.V))
			{
				Model.TextDataExchange.PasteTextRowCol(CurrentCell.RowIndex, CurrentCell.ColIndex, Clipboard.GetText());
				e.Handled = true;
			}
			if (e.Handled)
				e.SuppressKeyPress = true;
		}

		protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
		{
			base.OnCellPainting(e);
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
				return;
			e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
			Renderer.OnDraw(e.Graphics, e.CellBounds, e.RowIndex, e.ColumnIndex, new GridStyleInfo());
			e.Handled = true;
		}
	}

	public class GridModel
	{
		internal GridModel(GridControlBase grid)
		{
			TextDataExchange = new GridTextDataExchange(grid);
			CellModels = new Dictionary<string, GridCellModelBase> { { CellType, new GridTextBoxCellModel(this) } };
		}

		public GridCutPaste CutPaste { get; } = new GridCutPaste();
		public GridTextDataExchange TextDataExchange { get; }
		// Cell models by cell type name; CellType names the one that all the grid's cells use.
		public Dictionary<string, GridCellModelBase> CellModels { get; }
		public string CellType { get; set; } = "TextBox";
	}

	public class GridCutPaste
	{
		public GridDragDropFlags ClipboardFlags { get; set; }
	}

	public class GridTextDataExchange
	{
		readonly GridControlBase grid;

		internal GridTextDataExchange(GridControlBase grid)
		{
			this.grid = grid;
		}

		// Rows split on Environment.NewLine, columns on tab; cells past the grid's edge are left out.
		public void PasteTextRowCol(int rowIndex, int colIndex, string text)
		{
			string[] rows = text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
			for (int r = 0; r < rows.Length && rowIndex + r < grid.RowCount; r++)
			{
				string[] cells = rows[r].Split('\t');
				for (int c = 0; c < cells.Length && colIndex + c < grid.ColumnCount; c++)
					grid.PasteCell(cells[c], rowIndex + r, colIndex + c);
			}
			grid.RefreshEdit();
		}
	}

	public class GridCurrentCell
	{
		readonly GridControlBase grid;

		internal GridCurrentCell(GridControlBase grid)
		{
			this.grid = grid;
		}

		public int RowIndex { get { return grid.CurrentCellAddress.Y; } }
		public int ColIndex { get { return grid.CurrentCellAddress.X; } }
		public GridCellRendererBase Renderer { get { return grid.Renderer; } }
	}

	public abstract class GridCellModelBase
	{
		public abstract GridCellRendererBase CreateRenderer(GridControlBase control);
	}

	public class GridTextBoxCellModel : GridCellModelBase
	{
		public GridTextBoxCellModel(GridModel grid) { }

		protected GridTextBoxCellModel(SerializationInfo info, StreamingContext context) { }

		public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			return new GridTextBoxCellRenderer(control, this);
		}
	}

	public class GridCellRendererBase
	{
		/// <summary>
		/// The cell model argument is dropped in this stub, unlike Syncfusion's renderer, which
		/// keeps it as its Model property.
		/// </summary>
		public GridCellRendererBase(GridControlBase grid, GridCellModelBase cellModel)
		{
			Grid = grid;
		}

		public GridControlBase Grid { get; }
		public int RowIndex { get { return Grid.CurrentCell.RowIndex; } }
		public int ColIndex { get { return Grid.CurrentCell.ColIndex; } }
		// The text now in the current cell's editor.
		public string ControlText { get { return Grid.EditingControl.Text; } }

		protected internal virtual void OnKeyPress(KeyPressEventArgs e)
		{
			Grid.RaiseCurrentCellKeyPress(e);
		}

		protected internal virtual void OnKeyDown(KeyEventArgs e)
		{
			Grid.RaiseCurrentCellKeyDown(e);
		}

		protected internal virtual void OnDraw(Graphics g, Rectangle clientRectangle, int rowIndex, int colIndex, GridStyleInfo style)
		{
			TextRenderer.DrawText(g, Convert.ToString(Grid[colIndex, rowIndex].Value), Grid.Font, clientRectangle, Grid.ForeColor, TextFormatFlags.VerticalCenter);
		}
	}

	public class GridTextBoxCellRenderer : GridCellRendererBase
	{
		public GridTextBoxCellRenderer(GridControlBase grid, GridCellModelBase cellModel) : base(grid, cellModel) { }
	}
}
