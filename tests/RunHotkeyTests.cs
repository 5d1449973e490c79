/*
 * Tests the RunHotkey plug-in through the calls a host makes, with hotkeys A, B and C registered
 * in the static PluginHelper so that each run is recorded in a list. The tests drive WinForms on
 * their own thread: Pump lets timers and countdowns fire, and OnModal acts on a dialog while the
 * call that opened it blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ZenbeDex.HotkeyControl {
//*******************************************************
public class RunHotkeyTests {
	private List<string> ran = new List<string>();
	private RunHotkey plugin = new RunHotkey();

	public RunHotkeyTests() {
		foreach (string name in new string[] {"A", "B", "C"}) {
			string s = name;
			// AddHotkey replaces entries by name, so each new test instance rebinds A, B and C to
			// its own list.
			PluginHelper.AddHotkey(s, delegate {ran.Add(s);});
		}
		plugin.Load(new string[0]);
	}

	// Pumps messages, as the host's message loop does, until done or the time is up.
	private static void Pump(Func<bool> done, int milliseconds) {
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.ElapsedMilliseconds < milliseconds) {
			// DoEvents runs pending WinForms timer ticks on this thread; without it no countdown
			// could fire.
			Application.DoEvents();
			Thread.Sleep(5);
		}
	}

	// Acts on the next modal form, once the call that shows it has opened it.
	private static void OnModal(Action<Form> act) {
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		timer.Interval = 100;
		timer.Tick += delegate {
			// The timer may tick before the dialog is shown, so it keeps waiting, then takes the
			// newest open form as the dialog.
			if (Application.OpenForms.Count == 0) return;
			timer.Stop();
			act(Application.OpenForms[Application.OpenForms.Count - 1]);
		};
		timer.Start();
	}

	private static T Find<T>(Form form, string name) where T : Control {
		// Searches nested controls too; a missing name throws on the [0] index.
		return (T) form.Controls.Find(name, true)[0];
	}

//*******************************************************
	[Fact]
	public void ConfigureShowsSavedSettingsAndOkOrCancelHandsThemBack() {
		// 3725 seconds is 1 h, 2 min, 5 s, expected as Time1 to Time3; Gone is not registered, so
		// the list should hold only A and C.
		string[] saved = {"A|Gone|C|", "3725", "4"}, hotkeyParam = saved, pluginParam = new string[0];
		List<object> shown = new List<object>();
		Form dialog = null;
		OnModal(delegate(Form frm) {
			dialog = frm;
			shown.Add(Find<NumericUpDown>(frm, "Time1").Value);
			shown.Add(Find<NumericUpDown>(frm, "Time2").Value);
			shown.Add(Find<NumericUpDown>(frm, "Time3").Value);
			shown.Add(Find<NumericUpDown>(frm, "Repeat").Value);
			foreach (object s in Find<ListBox>(frm, "ListRun").Items) shown.Add(s);
			Find<NumericUpDown>(frm, "Time2").Value = 0;
			Find<Button>(frm, "BtnCancel").PerformClick();
		});
		plugin.ConfigPlugin(ref hotkeyParam, ref pluginParam);
		Assert.Equal(new object[] {1m, 2m, 5m, 4m, "A", "C"}, shown);
		// Cancel must hand back the same array, although Time2 was changed.
		Assert.Same(saved, hotkeyParam);
		Assert.True(dialog.IsDisposed);

		OnModal(delegate(Form frm) {
			Find<ListBox>(frm, "ListRun").Items.Add("B");
			Find<NumericUpDown>(frm, "Time1").Value = 0;
			Find<NumericUpDown>(frm, "Repeat").Value = 1;
			Find<Button>(frm, "BtnOk").PerformClick();
		});
		plugin.ConfigPlugin(ref hotkeyParam, ref pluginParam);
		// The new dialog shows 1:02:05 again, and with hours set to 0 that gives 2*60+5 = 125
		// seconds; B is appended after A and C.
		Assert.Equal(new string[] {"A|C|B|", "125", "1"}, hotkeyParam);
	}

	[Fact]
	public void CountdownRunsTheHotkeysAfterTheDelayAndRepeats() {
		string[] hotkeyParam = {"B|Gone|A|", "1", "1"};
		Stopwatch watch = Stopwatch.StartNew();
		plugin.Run(hotkeyParam);
		Assert.Equal("RunHotkey deactivated", plugin.Display(hotkeyParam));
		Pump(delegate {return plugin.FormInstances.Count == 0;}, 5000);
		// Repeat 1 means two passes over the list, each after the 1-second delay, so at least 2000
		// ms.
		Assert.True(watch.ElapsedMilliseconds >= 2000);
		Assert.Equal(new string[] {"B", "A", "B", "A"}, ran);
		Assert.Equal("RunHotkey activated", plugin.Display(hotkeyParam));
	}

	[Fact]
	public void RunAgainStopsTheCountdownAndUnconfiguredWarns() {
		string[] hotkeyParam = {"A|", "0", "0"};
		plugin.Run(hotkeyParam);
		plugin.Run(hotkeyParam);
		// Pumping with no end condition gives a zero-delay countdown time to fire if the second
		// Run had not stopped it.
		Pump(delegate {return false;}, 200);
		Assert.Empty(ran);
		Assert.Empty(plugin.FormInstances);

		string warning = null;
		OnModal(delegate(Form box) {warning = box.Text; box.Close();});
		// An empty name list should bring up a box titled RunHotkey instead of starting a
		// countdown.
		plugin.Run(new string[] {"", "0", "0"});
		Assert.Equal("RunHotkey", warning);
		Assert.Empty(plugin.FormInstances);
	}

	[Fact]
	public void UnLoadStopsEveryCountdownAndLoadStartsAfresh() {
		plugin.Run(new string[] {"A|", "0", "0"});
		plugin.Run(new string[] {"B|", "0", "0"});
		plugin.UnLoad();
		Pump(delegate {return false;}, 200);
		Assert.Empty(ran);

		// After UnLoad, Load must let Run start countdowns again.
		plugin.Load(new string[0]);
		plugin.Run(new string[] {"C|", "0", "0"});
		Pump(delegate {return ran.Count > 0;}, 2000);
		Assert.Equal(new string[] {"C"}, ran);
	}
}
} // namespace ZenbeDex.HotkeyControl
