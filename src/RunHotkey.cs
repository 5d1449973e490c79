/*
 * Runs a chosen list of hotkeys after a countdown, optionally repeating. ConfigPlugin edits a
 * three-entry parameter array (pipe-joined hotkey names, delay in seconds, repeat count) through a
 * RunHotkeyFrm dialog. Run toggles a timed RunHotkeyFrm for that array, which stays in
 * FormInstances until it is stopped, finishes, or UnLoad closes it. UnLoad sets the table to null,
 * so Load must run again before Run.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ZenbeDex.HotkeyControl{
//*******************************************************
public class RunHotkey : IHCtrl {
	/// <summary>
	/// Maps a parameter array's hash to its running form; arrays keep the default GetHashCode, so
	/// the key belongs to the array object, not its contents.
	/// </summary>
	public Hashtable FormInstances = new Hashtable();

//*******************************************************
    public void ConfigPlugin(ref string[] hotkeyParam, ref string[] pluginParam) {
		RunHotkeyFrm frm =new RunHotkeyFrm();string hotkeys;
		if (hotkeyParam == null || hotkeyParam.Length == 0) hotkeyParam = new string[] {"","0","0"};
		frm.hotkeys = hotkeyParam[0].Split(new char[] {'|'},StringSplitOptions.RemoveEmptyEntries);
		if (frm.hotkeys == null) frm.hotkeys = new string[0];
		
		// The stored delay splits into hours, minutes and seconds, e.g. 3725 gives 1, 2 and 5.
		frm.Time1.Value = Convert.ToInt32(hotkeyParam[1]) / 3600;
		frm.Time2.Value = ((Convert.ToInt32(hotkeyParam[1]) % 3600) / 60);
		frm.Time3.Value = (Convert.ToInt32(hotkeyParam[1]) % 3600) % 60;

		frm.Repeat.Value = Convert.ToInt32(hotkeyParam[2]);

		if (frm.ShowDialog()==DialogResult.OK) {
			hotkeys = "";
			foreach (object s in frm.ListRun.Items) hotkeys += s + "|";
			// The parameter is by ref, so the caller gets a new array only on OK; Cancel leaves it
			// unchanged.
			hotkeyParam = new string[3] {hotkeys,(frm.Time1.Value*3600+frm.Time2.Value*60+frm.Time3.Value).ToString(),frm.Repeat.Value.ToString()};
		}
		frm.Dispose();
	}

//*******************************************************
	public string Display(string[] hotkeyParam) {
		if (FormInstances[hotkeyParam.GetHashCode()] == null) return "RunHotkey activated";
		return "RunHotkey deactivated";
	}

//*******************************************************
	public void Load(string[] pluginParam) {FormInstances = new Hashtable();}

//*******************************************************
	public void Run(string[] hotkeyParam) {
		if (hotkeyParam == null || hotkeyParam.Length < 1 || hotkeyParam[0].Equals("")) {
			MessageBox.Show("RunHotkey plugin has not been configured yet. Please click on the configure button for the plugin to configure it.", "RunHotkey",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			return;
		}

		RunHotkeyFrm hotkey;
		if (FormInstances[hotkeyParam.GetHashCode()] != null) {
			hotkey = (RunHotkeyFrm) FormInstances[hotkeyParam.GetHashCode()];
			// A second Run on the same array stops it; the Tag keeps a tick still in progress from
			// re-enabling the timer.
			hotkey.timer1.Enabled = false;
			hotkey.timer1.Tag="1";
			hotkey.Close();
			FormInstances.Remove(hotkeyParam.GetHashCode());
			hotkey = null;
			return;
		}
		
		hotkey = new RunHotkeyFrm(this,hotkeyParam.GetHashCode());
		// Seconds to milliseconds plus 10, e.g. 90 gives 90010.
		hotkey.timer1.Interval = Convert.ToInt32(hotkeyParam[1])*1000 + 10;
		hotkey.noOfTimesLeft = Convert.ToInt32(hotkeyParam[2]);
		hotkey.hotkeys = hotkeyParam[0].Split(new char[] {'|'},StringSplitOptions.RemoveEmptyEntries);
		hotkey.timer1.Enabled = true;
		
		FormInstances.Add(hotkeyParam.GetHashCode(),hotkey);
	}

//*******************************************************
	public void UnLoad() {
		RunHotkeyFrm hotkey;
		foreach (DictionaryEntry de in FormInstances) {
			hotkey = (RunHotkeyFrm) de.Value;
			hotkey.timer1.Enabled = false;
			hotkey.timer1.Tag="1";
			hotkey.Close();
			hotkey = null;
		}
		FormInstances.Clear();
		FormInstances = null;
	}
}
} // namespace ZenbeDex.HotkeyControl
