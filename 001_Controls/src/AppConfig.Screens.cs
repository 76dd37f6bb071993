public static partial class AppConfig
{
	/// <summary>
	/// The kiosk window that BuildScreen builds the screens on: its Add... calls and Current (the
	/// page being built) are the running MainWindow's, which sets MainWindow when it is created.
	/// The window is made when the first job needs it (the run, the designer, the wizard's build).
	/// </summary>
	public static App.Controls.MainWindow Screens
	{
		get
		{
			if (MainWindow == null)
			{
				new App.Controls.MainWindow().InitializeWorkspace();
			}
			return MainWindow;
		}
	}
}
