/*
 * Fixed dialog that collects a search string and, in replace mode, a replacement; OK and Cancel
 * set DialogResult, and the caller then reads FindWhat and ReplaceWith.
 */
using System.Windows.Forms;


namespace se5_data_viewer
{
	/// <summary>
	/// Asks for the text to find in the source text and, for Replace..., the text to put in its place.
	/// </summary>
	public class FindForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelFindWhat;
		private System.Windows.Forms.TextBox textBoxFindWhat;
		private System.Windows.Forms.Label labelReplaceWith;
		private System.Windows.Forms.TextBox textBoxReplaceWith;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		/// <summary>
		/// Controls must exist before the replace row is hidden; find mode keeps that row hidden,
		/// not removed.
		/// </summary>
		public FindForm(bool replace)
		{
			InitializeComponent();
			this.labelReplaceWith.Visible = replace;
			this.textBoxReplaceWith.Visible = replace;
			this.Text = replace ? "Replace" : "Find";
		}

		public string FindWhat {
			get { return textBoxFindWhat.Text; }
		}

		public string ReplaceWith {
			get { return textBoxReplaceWith.Text; }
		}

		private void InitializeComponent()
		{
			this.labelFindWhat = new System.Windows.Forms.Label();
			this.textBoxFindWhat = new System.Windows.Forms.TextBox();
			this.labelReplaceWith = new System.Windows.Forms.Label();
			this.textBoxReplaceWith = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelFindWhat
			// 
			this.labelFindWhat.Location = new System.Drawing.Point(8, 12);
			this.labelFindWhat.Name = "labelFindWhat";
			this.labelFindWhat.Size = new System.Drawing.Size(80, 16);
			this.labelFindWhat.Text = "Find what:";
			// 
			// textBoxFindWhat
			// 
			this.textBoxFindWhat.Location = new System.Drawing.Point(92, 8);
			this.textBoxFindWhat.Name = "textBoxFindWhat";
			this.textBoxFindWhat.Size = new System.Drawing.Size(200, 20);
			this.textBoxFindWhat.TabIndex = 0;
			// 
			// labelReplaceWith
			// 
			this.labelReplaceWith.Location = new System.Drawing.Point(8, 40);
			this.labelReplaceWith.Name = "labelReplaceWith";
			this.labelReplaceWith.Size = new System.Drawing.Size(80, 16);
			this.labelReplaceWith.Text = "Replace with:";
			// 
			// textBoxReplaceWith
			// 
			this.textBoxReplaceWith.Location = new System.Drawing.Point(92, 36);
			this.textBoxReplaceWith.Name = "textBoxReplaceWith";
			this.textBoxReplaceWith.Size = new System.Drawing.Size(200, 20);
			this.textBoxReplaceWith.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(136, 68);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(217, 68);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// FindForm
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(300, 100);
			this.Controls.Add(this.labelFindWhat);
			this.Controls.Add(this.textBoxFindWhat);
			this.Controls.Add(this.labelReplaceWith);
			this.Controls.Add(this.textBoxReplaceWith);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
	}
}
