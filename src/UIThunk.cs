namespace Library {
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Hands a WPF window to Windows Forms as an owner.
	/// </summary>
	public static class UIThunk {
		public static IWin32Window WindowToForm(System.Windows.Window window) {
			return new Owner(new System.Windows.Interop.WindowInteropHelper(window).Handle);
		}

		//ハンドルだけを持つ所有者
		private class Owner : IWin32Window {
			public Owner(IntPtr handle) {
				Handle = handle;
			}

			public IntPtr Handle { get; private set; }
		}
	}
}
