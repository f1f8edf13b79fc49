/*
 * Starts the program: the static constructor first runs the System and WinForm unit initializers,
 * then Main runs a TWinForm in the message loop.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace Launcher.Units {
	public sealed class AppEntry {
		static AppEntry() {
			// This runs before Main, so unit setup finishes before any form is built.
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(WinForm.Units.WinForm).TypeHandle);
		}
		[STAThread]
		public static void Main() {
			RunApplication();
		}
		[STAThread]
		public static void RunApplication() {
			Application.Run(new WinForm.TWinForm());
		}
	}
}
