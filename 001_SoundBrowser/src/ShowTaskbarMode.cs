namespace SoundBrowser
{
	/// <summary>
	/// Named values of preferenceData.showTaskbarMode (the index of PreferenceForm.taskBarCombo).
	/// In mode 0 the window always stays on the taskbar, so it is minimized there instead of being
	/// hidden into the tray, and the close box really closes it.
	/// </summary>
	public static class ShowTaskbarMode
	{
		public const int minimumOnly = 0;
	}
}
