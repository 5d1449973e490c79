// Stand-in for the host program's API: the host's hotkeys by name, each run by a delegate that the
// program playing the host registers.
using System;
using System.Collections.Specialized;

namespace ZenbeDex.HotkeyControl {
//*******************************************************
public static class PluginHelper {
	private static OrderedDictionary hotkeys = new OrderedDictionary();

	public static void AddHotkey(string name, Action run) {
		hotkeys[name] = run;
	}

	public static object GetInformation(string what) {
		if (what != "ListHotkeys") return null;
		object[] names = new object[hotkeys.Count];
		hotkeys.Keys.CopyTo(names, 0);
		return names;
	}

	// A name that the host does not hold throws NullReferenceException.
	public static void RunHotkey(string name) {
		((Action) hotkeys[name])();
	}
}
} // namespace ZenbeDex.HotkeyControl
