// Stand-in for the host program's API: the interface through which the host calls a plug-in.
namespace ZenbeDex.HotkeyControl {
//*******************************************************
public interface IHCtrl {
	void ConfigPlugin(ref string[] hotkeyParam, ref string[] pluginParam);
	string Display(string[] hotkeyParam);
	void Load(string[] pluginParam);
	void Run(string[] hotkeyParam);
	void UnLoad();
}
} // namespace ZenbeDex.HotkeyControl
