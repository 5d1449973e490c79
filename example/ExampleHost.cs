// The example host: plays the host program's part, so that a user can start the plug-in here.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenbeDex.HotkeyControl {
//*******************************************************
public class ExampleHost : Form {
	private RunHotkey plugin = new RunHotkey();
	private string[] hotkeyParam, pluginParam = new string[0];
	private TextBox LogTxt = new TextBox();

	// The saved parameters of the hotkey that uses the plug-in: {names joined by '|', delay in
	// seconds, repeat count}, or none while it is not configured.
	public ExampleHost(string[] hotkeyParam) {
		this.hotkeyParam = hotkeyParam;
		foreach (string name in new string[] {"Mail", "Mute", "Lock"}) {
			string s = name;
			PluginHelper.AddHotkey(s, delegate {Write(DateTime.Now.ToString("HH:mm:ss.fff") + " " + s + " ran");});
		}

		Button BtnConfigure = new Button(), BtnPress = new Button();
		BtnConfigure.Text = "Configure";
		BtnConfigure.SetBounds(8, 8, 100, 24);
		BtnConfigure.Click += delegate {
			plugin.ConfigPlugin(ref this.hotkeyParam, ref pluginParam);
			Write("parameters: " + string.Join(" ", this.hotkeyParam));
		};
		BtnPress.Text = "Press hotkey";
		BtnPress.SetBounds(116, 8, 100, 24);
		BtnPress.Click += delegate {
			Write(plugin.Display(this.hotkeyParam));
			plugin.Run(this.hotkeyParam);
		};
		LogTxt.Multiline = true;
		LogTxt.ReadOnly = true;
		LogTxt.ScrollBars = ScrollBars.Vertical;
		LogTxt.SetBounds(8, 40, 404, 212);
		Controls.AddRange(new Control[] {BtnConfigure, BtnPress, LogTxt});
		ClientSize = new Size(420, 260);
		Text = "RunHotkey example host";
		Load += delegate {plugin.Load(pluginParam);};
		FormClosed += delegate {plugin.UnLoad();};
	}

	private void Write(string line) {
		Console.WriteLine(line);
		LogTxt.AppendText(line + Environment.NewLine);
	}

//*******************************************************
	[STAThread]
	public static void Main(string[] args) {
		Application.Run(new ExampleHost(args));
	}
}
} // namespace ZenbeDex.HotkeyControl
