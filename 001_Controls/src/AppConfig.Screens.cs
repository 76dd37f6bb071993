public static partial class AppConfig
{
	/// <summary>
	/// The kiosk window that BuildScreen builds the screens on: its Add... calls and Current (the
	/// page being built) are the running MainWindow's, which sets MainWindow when it is created.
	/// </summary>
	public static App.Controls.MainWindow Screens => MainWindow;
}
