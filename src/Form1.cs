/*
 * Restricts a Syncfusion grid's cell input to digits, control keys and at most one decimal point,
 * and pastes single-value clipboard text straight into the current cell. Form1 hosts the grid and
 * applies these rules through its CurrentCellKeyPress and CurrentCellKeyDown handlers, and logs
 * each pasted cell through PasteCellText. GridTextCurrencyCellModel and
 * GridTextCurrencyCellRenderer package the same key rules as a text-box cell type: the model
 * creates the renderer, and the renderer filters keys before the base text-box handling.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace WindowsApplication45
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private Syncfusion.Windows.Forms.Grid.GridControl gridControl1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Form1()
		{
			InitializeComponent();
		}

		private void Form1_Load(object sender, EventArgs e)
		{
			// Sets the grid's cut-and-paste clipboard flags once the form has loaded.
			gridControl1.Model.CutPaste.ClipboardFlags = (GridDragDropFlags)8;
		}

		private void gridControl1_PasteCellText(object sender, GridPasteCellTextEventArgs e)
		{
			// Writes each pasted cell's text with its row and column to the console, separated by
			// "::".
			Console.WriteLine(e.Text + "::" + e.RowIndex + "::" + e.ColIndex);
		}

		private void gridControl1_CurrentCellKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ((e.KeyCode == System.Windows.Forms.Keys.V && e.Modifiers == System.Windows.Forms.Keys.Control))
			{
				string s = System.Windows.Forms.Clipboard.GetData(System.Windows.Forms.DataFormats.Text) as string;
				// Splitting on tab and newline gives one piece only for a single value. "12.5"
				// gives 1 and is pasted here, while "1\t2" gives 2 and is left to the grid's own
				// paste. Modifiers must equal Control exactly, so Ctrl+Shift+V does not match.
				if (s != null && s.Split(new string[]{ "\t", System.Environment.NewLine }, StringSplitOptions.None).Length == 1)
				{
					e.Handled = true;
					GridControl grid = sender as GridControl;
					GridCurrentCell cur = grid.CurrentCell;
					// Puts the whole string into the current cell's row and column.
					grid.Model.TextDataExchange.PasteTextRowCol(cur.RowIndex, cur.ColIndex, s);
				}
			}
		}

		private void gridControl1_CurrentCellKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '.')
			{
				GridControl grid = sender as GridControl;
				GridCurrentCell cur = grid.CurrentCell;
				// When there is no current cell, the '.' is let through.
				if (cur != null)
				{
					string s = cur.Renderer.ControlText;
					// ControlText is the text being edited, so a second point is refused. Typing
					// '.' into "3.1" marks it handled and drops it, while typing it into "31"
					// passes.
					if (s.IndexOf(".") != -1)
						e.Handled = true;
				}
			}
			else
			{
				// Rejects every other non-numeric key, including '-' and ','; control keys such as Backspace pass.
				if (!char.IsNumber(e.KeyChar) && !char.IsControl(e.KeyChar))
					e.Handled = true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Contained components are released only on explicit disposal, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridControl1 = new Syncfusion.Windows.Forms.Grid.GridControl();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridControl1
			// 
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.Location = new System.Drawing.Point(0, 0);
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.SerializeCellsBehavior = (Syncfusion.Windows.Forms.Grid.GridSerializeCellsBehavior)2;
			this.gridControl1.Size = new System.Drawing.Size(292, 266);
			this.gridControl1.SmartSizeBox = false;
			this.gridControl1.TabIndex = 0;
			this.gridControl1.Text = "gridControl1";
			this.gridControl1.UseRightToLeftCompatibleTextBox = true;
			this.gridControl1.CurrentCellKeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridControl1_CurrentCellKeyPress);
			this.gridControl1.CurrentCellKeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_CurrentCellKeyDown);
			this.gridControl1.PasteCellText += new Syncfusion.Windows.Forms.Grid.GridPasteCellTextEventHandler(this.gridControl1_PasteCellText);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.gridControl1);
			this.Name = "Form1";
			this.Text = "Form1";
			this.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	
	}

	public class GridTextCurrencyCellModel : Syncfusion.Windows.Forms.Grid.GridTextBoxCellModel 
	{
		/// <summary>
		/// Serialization constructor that passes the stored state to the base model.
		/// </summary>
		protected GridTextCurrencyCellModel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public GridTextCurrencyCellModel(Syncfusion.Windows.Forms.Grid.GridModel grid) : base(grid)
		{
		}
		
		/// <summary>
		/// Each grid control that uses this cell type gets a currency renderer bound to this model.
		/// </summary>
		public override Syncfusion.Windows.Forms.Grid.GridCellRendererBase CreateRenderer(Syncfusion.Windows.Forms.Grid.GridControlBase control)
		{
			return new GridTextCurrencyCellRenderer(control, this);
		}
	}

	public class GridTextCurrencyCellRenderer : Syncfusion.Windows.Forms.Grid.GridTextBoxCellRenderer
	{
		public GridTextCurrencyCellRenderer(GridControlBase grid, Syncfusion.Windows.Forms.Grid.GridCellModelBase cellModel)
			: base(grid, cellModel)
		{
		}

		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			if (!char.IsNumber(e.KeyChar) && !char.IsControl(e.KeyChar))
				e.Handled = true;
			// Runs after the general rejection so that a first decimal point is allowed again.
			// With "4.2" already entered, '.' stays handled.
			if (e.KeyChar == '.' && this.ControlText.IndexOf(".") == -1)
				e.Handled = false;		

			base.OnKeyPress (e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Uses the same single-value paste rule as the form's key-down handler, but targets
			// the renderer's own row and column. Base key handling runs only for keys other than
			// Ctrl+V.
			if ((e.KeyCode == System.Windows.Forms.Keys.V && e.Modifiers == System.Windows.Forms.Keys.Control))
			{
				string s = System.Windows.Forms.Clipboard.GetData(System.Windows.Forms.DataFormats.Text) as string;
				if (s != null && s.Split(new string[]{ "\t", System.Environment.NewLine }, StringSplitOptions.None).Length == 1)
				{
					e.Handled = true;
					Grid.Model.TextDataExchange.PasteTextRowCol(RowIndex, ColIndex, s);
				}
			}
			else
				base.OnKeyDown (e);
		}

		/// <summary>
		/// Draws exactly as the base text box does.
		/// </summary>
		protected override void OnDraw(Graphics g, Rectangle clientRectangle, int rowIndex, int colIndex, Syncfusion.Windows.Forms.Grid.GridStyleInfo style)
		{
			base.OnDraw (g, clientRectangle, rowIndex, colIndex, style);
		}
	}
}
