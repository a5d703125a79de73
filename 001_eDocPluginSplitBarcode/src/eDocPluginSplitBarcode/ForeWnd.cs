/*
 * Presents the current foreground window as an IWin32Window so message boxes can use it as their
 * owner.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace eDocPluginSplitBarcode
{
	internal class ForeWnd : IWin32Window
	{
		[DllImport("user32.dll")]
		private static extern IntPtr GetForegroundWindow();

		#region IWin32Window メンバ

		/// <summary>
		/// Queried on every access, so the handle can differ between calls and can be zero.
		/// </summary>
		public IntPtr Handle
		{
			get
			{
				return GetForegroundWindow();
			}
		}

		#endregion
	}
}
