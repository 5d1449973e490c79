/*
 * Serves as both the settings dialog and the running countdown. As a dialog, it lists available
 * hotkeys from PluginHelper and lets the user drag names into or out of ListRun. As a running
 * instance, its timer fires each chosen hotkey and counts down the repeats. When the repeats run
 * out, it removes itself from the plugin's FormInstances and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenbeDex.HotkeyControl {

public class RunHotkeyFrm : System.Windows.Forms.Form {
	public string[] hotkeys = new string[0];
	/// <summary>
	/// Set only by the second constructor; the tick handler uses both to unregister the form.
	/// </summary>
	private RunHotkey plugin; private int instanceKey;
	/// <summary>
	/// The list runs this many times plus one, so 0 runs once and 2 runs three times.
	/// </summary>
	public int noOfTimesLeft;

	private System.ComponentModel.IContainer components;
	public System.Windows.Forms.Timer timer1;
	private System.Windows.Forms.TextBox DescriptionTxt;
	private System.Windows.Forms.GroupBox HotkeyGroup;
	private System.Windows.Forms.Button BtnCancel;
	private System.Windows.Forms.Button BtnOk;
	private System.Windows.Forms.Label DurationL;
	private System.Windows.Forms.Label HotkeyL;
	private System.Windows.Forms.Label RepeatL;
	private System.Windows.Forms.ToolTip toolTip1;
	internal System.Windows.Forms.NumericUpDown Time3;
	internal System.Windows.Forms.NumericUpDown Repeat;
	internal System.Windows.Forms.NumericUpDown Time1;
	internal System.Windows.Forms.NumericUpDown Time2;
	private System.Windows.Forms.Label label1;
	internal System.Windows.Forms.ListBox ListRun;
	internal System.Windows.Forms.ListBox ListHotkeys;
	private System.Windows.Forms.Label label2;

	public RunHotkeyFrm() {
	InitializeComponent();
	}

	public RunHotkeyFrm(RunHotkey plugin, int instanceKey) {
		this.plugin = plugin;this.instanceKey = instanceKey;
		InitializeComponent();
	}

	private void timer1_Tick(object sender, System.EventArgs e) {
		// Stopped first so no tick fires while the hotkeys run and DoEvents pumps messages.
		timer1.Enabled = false;
		foreach (string s in hotkeys) {
			// A NullReferenceException from one hotkey is ignored so the rest still run.
			try {PluginHelper.RunHotkey(s);}catch (NullReferenceException) {}
			Application.DoEvents();
		}
		
		noOfTimesLeft--;

		// Tag stays null unless Run or UnLoad stopped this form, so a stopped countdown never
		// restarts.
		if (noOfTimesLeft < 0) {plugin.FormInstances.Remove(instanceKey);Close();}
		else if (timer1.Tag == null) timer1.Enabled = true;
	}

	private void RunHotkeyFrm_Load(object sender, EventArgs e) {
		// Saved hotkeys missing from the available list are left out of ListRun and dropped if the
		// dialog is confirmed.
		ListHotkeys.Items.AddRange((object[]) PluginHelper.GetInformation("ListHotkeys"));
		foreach(string s in hotkeys) 
			if (ListHotkeys.Items.Contains(s))
				ListRun.Items.Add(s);
	}

	private void ListHotkeys_MouseDown(object sender, MouseEventArgs e) {
		if (ListHotkeys.SelectedItem != null)
			ListHotkeys.DoDragDrop(ListHotkeys.SelectedItem.ToString(),DragDropEffects.Copy);
	}

	private void ListRun_DragDrop(object sender, DragEventArgs e) {
		// The dragged name is appended without a duplicate check.
		ListRun.Items.Add(e.Data.GetData(typeof(string)));
	}

	private void ListRun_DragEnter(object sender, DragEventArgs e) {
		e.Effect = DragDropEffects.Copy;
	}

	private void ListRun_MouseDown(object sender, MouseEventArgs e) {
		if (ListRun.SelectedItem != null)
			ListRun.DoDragDrop(ListRun.SelectedItem.ToString(),DragDropEffects.Move);
	}

	private void ListHotkeys_DragDrop(object sender, DragEventArgs e) {
		// Removes the first matching entry from ListRun.
		ListRun.Items.Remove(e.Data.GetData(typeof(string)));
	}

	private void ListHotkeys_DragEnter(object sender, DragEventArgs e) {
		e.Effect = DragDropEffects.Move;
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing ) {
		if( disposing )
			if (components != null) components.Dispose();

		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunHotkeyFrm));
		this.timer1 = new System.Windows.Forms.Timer(this.components);
		this.DescriptionTxt = new System.Windows.Forms.TextBox();
		this.HotkeyGroup = new System.Windows.Forms.GroupBox();
		this.label2 = new System.Windows.Forms.Label();
		this.ListRun = new System.Windows.Forms.ListBox();
		this.ListHotkeys = new System.Windows.Forms.ListBox();
		this.label1 = new System.Windows.Forms.Label();
		this.Time1 = new System.Windows.Forms.NumericUpDown();
		this.Time2 = new System.Windows.Forms.NumericUpDown();
		this.Repeat = new System.Windows.Forms.NumericUpDown();
		this.RepeatL = new System.Windows.Forms.Label();
		this.Time3 = new System.Windows.Forms.NumericUpDown();
		this.DurationL = new System.Windows.Forms.Label();
		this.HotkeyL = new System.Windows.Forms.Label();
		this.BtnCancel = new System.Windows.Forms.Button();
		this.BtnOk = new System.Windows.Forms.Button();
		this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
		this.HotkeyGroup.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.Time1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.Time2)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.Repeat)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.Time3)).BeginInit();
		this.SuspendLayout();
		// 
		// timer1
		// 
		this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
		// 
		// DescriptionTxt
		// 
		this.DescriptionTxt.Location = new System.Drawing.Point(307, 12);
		this.DescriptionTxt.Multiline = true;
		this.DescriptionTxt.Name = "DescriptionTxt";
		this.DescriptionTxt.ReadOnly = true;
		this.DescriptionTxt.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.DescriptionTxt.Size = new System.Drawing.Size(186, 241);
		this.DescriptionTxt.TabIndex = 6;
		this.DescriptionTxt.Text = resources.GetString("DescriptionTxt.Text");
		// 
		// HotkeyGroup
		// 
		this.HotkeyGroup.Controls.Add(this.label2);
		this.HotkeyGroup.Controls.Add(this.ListRun);
		this.HotkeyGroup.Controls.Add(this.ListHotkeys);
		this.HotkeyGroup.Controls.Add(this.label1);
		this.HotkeyGroup.Controls.Add(this.Time1);
		this.HotkeyGroup.Controls.Add(this.Time2);
		this.HotkeyGroup.Controls.Add(this.Repeat);
		this.HotkeyGroup.Controls.Add(this.RepeatL);
		this.HotkeyGroup.Controls.Add(this.Time3);
		this.HotkeyGroup.Controls.Add(this.DurationL);
		this.HotkeyGroup.Controls.Add(this.HotkeyL);
		this.HotkeyGroup.Location = new System.Drawing.Point(12, 12);
		this.HotkeyGroup.Name = "HotkeyGroup";
		this.HotkeyGroup.Size = new System.Drawing.Size(289, 241);
		this.HotkeyGroup.TabIndex = 5;
		this.HotkeyGroup.TabStop = false;
		this.HotkeyGroup.Text = "Current hotkey settings";
		// 
		// label2
		// 
		this.label2.AutoSize = true;
		this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.label2.Location = new System.Drawing.Point(7, 139);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(252, 26);
		this.label2.TabIndex = 9;
		this.label2.Text = "* Drag and drop hotkeys from one list into another to\r\n   add or remove the hotkey" +
			"s which are to be run.";
		// 
		// ListRun
		// 
		this.ListRun.AllowDrop = true;
		this.ListRun.FormattingEnabled = true;
		this.ListRun.Location = new System.Drawing.Point(149, 41);
		this.ListRun.Name = "ListRun";
		this.ListRun.Size = new System.Drawing.Size(133, 95);
		this.ListRun.TabIndex = 8;
		this.ListRun.DragEnter += new System.Windows.Forms.DragEventHandler(this.ListRun_DragEnter);
		this.ListRun.DragDrop += new System.Windows.Forms.DragEventHandler(this.ListRun_DragDrop);
		this.ListRun.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListRun_MouseDown);
		// 
		// ListHotkeys
		// 
		this.ListHotkeys.AllowDrop = true;
		this.ListHotkeys.FormattingEnabled = true;
		this.ListHotkeys.Location = new System.Drawing.Point(10, 41);
		this.ListHotkeys.Name = "ListHotkeys";
		this.ListHotkeys.Size = new System.Drawing.Size(133, 95);
		this.ListHotkeys.TabIndex = 7;
		this.ListHotkeys.DragEnter += new System.Windows.Forms.DragEventHandler(this.ListHotkeys_DragEnter);
		this.ListHotkeys.DragDrop += new System.Windows.Forms.DragEventHandler(this.ListHotkeys_DragDrop);
		this.ListHotkeys.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListHotkeys_MouseDown);
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(166, 25);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(79, 13);
		this.label1.TabIndex = 6;
		this.label1.Text = "Hotkeys to run:";
		// 
		// Time1
		// 
		this.Time1.Location = new System.Drawing.Point(109, 180);
		this.Time1.Maximum = new decimal(new int[] {
			59,
			0,
			0,
			0});
		this.Time1.Name = "Time1";
		this.Time1.Size = new System.Drawing.Size(52, 20);
		this.Time1.TabIndex = 2;
		this.Time1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.toolTip1.SetToolTip(this.Time1, "Hours");
		// 
		// Time2
		// 
		this.Time2.Location = new System.Drawing.Point(169, 180);
		this.Time2.Maximum = new decimal(new int[] {
			59,
			0,
			0,
			0});
		this.Time2.Name = "Time2";
		this.Time2.Size = new System.Drawing.Size(52, 20);
		this.Time2.TabIndex = 3;
		this.Time2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.toolTip1.SetToolTip(this.Time2, "Minutes");
		// 
		// Repeat
		// 
		this.Repeat.Location = new System.Drawing.Point(109, 206);
		this.Repeat.Maximum = new decimal(new int[] {
			99999,
			0,
			0,
			0});
		this.Repeat.Name = "Repeat";
		this.Repeat.Size = new System.Drawing.Size(52, 20);
		this.Repeat.TabIndex = 5;
		this.Repeat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.toolTip1.SetToolTip(this.Repeat, "Repeat the hotkey for a given number of times (0 for no repeat)\r\n(CountDown timer" +
				" will wait for the above specified\r\ntime before running the plugin again)");
		// 
		// RepeatL
		// 
		this.RepeatL.Location = new System.Drawing.Point(7, 205);
		this.RepeatL.Name = "RepeatL";
		this.RepeatL.Size = new System.Drawing.Size(96, 33);
		this.RepeatL.TabIndex = 5;
		this.RepeatL.Text = "Number of times to repeat hotkey:";
		// 
		// Time3
		// 
		this.Time3.Location = new System.Drawing.Point(227, 180);
		this.Time3.Maximum = new decimal(new int[] {
			59,
			0,
			0,
			0});
		this.Time3.Name = "Time3";
		this.Time3.Size = new System.Drawing.Size(52, 20);
		this.Time3.TabIndex = 4;
		this.Time3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.toolTip1.SetToolTip(this.Time3, "Seconds");
		// 
		// DurationL
		// 
		this.DurationL.AutoSize = true;
		this.DurationL.Location = new System.Drawing.Point(7, 180);
		this.DurationL.Name = "DurationL";
		this.DurationL.Size = new System.Drawing.Size(54, 13);
		this.DurationL.TabIndex = 2;
		this.DurationL.Text = "Run after:";
		// 
		// HotkeyL
		// 
		this.HotkeyL.AutoSize = true;
		this.HotkeyL.Location = new System.Drawing.Point(31, 25);
		this.HotkeyL.Name = "HotkeyL";
		this.HotkeyL.Size = new System.Drawing.Size(93, 13);
		this.HotkeyL.TabIndex = 0;
		this.HotkeyL.Text = "Available hotkeys:";
		// 
		// BtnCancel
		// 
		this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.BtnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.BtnCancel.Location = new System.Drawing.Point(257, 259);
		this.BtnCancel.Name = "BtnCancel";
		this.BtnCancel.Size = new System.Drawing.Size(48, 20);
		this.BtnCancel.TabIndex = 8;
		this.BtnCancel.Text = "Cancel";
		// 
		// BtnOk
		// 
		this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.BtnOk.ForeColor = System.Drawing.SystemColors.ControlText;
		this.BtnOk.Location = new System.Drawing.Point(203, 259);
		this.BtnOk.Name = "BtnOk";
		this.BtnOk.Size = new System.Drawing.Size(48, 20);
		this.BtnOk.TabIndex = 7;
		this.BtnOk.Text = "OK";
		// 
		// RunHotkeyFrm
		// 
		this.AcceptButton = this.BtnOk;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.BtnCancel;
		this.ClientSize = new System.Drawing.Size(501, 287);
		this.Controls.Add(this.BtnCancel);
		this.Controls.Add(this.BtnOk);
		this.Controls.Add(this.DescriptionTxt);
		this.Controls.Add(this.HotkeyGroup);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		this.Name = "RunHotkeyFrm";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "RunHotkey plugin 2.0";
		this.Load += new System.EventHandler(this.RunHotkeyFrm_Load);
		this.HotkeyGroup.ResumeLayout(false);
		this.HotkeyGroup.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.Time1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.Time2)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.Repeat)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.Time3)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();

	}
	#endregion
}
} //namespace ZenbeDex.HotkeyControl
