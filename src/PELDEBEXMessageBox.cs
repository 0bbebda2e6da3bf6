using System.Windows.Forms;

namespace PELDEBEX.Library.FormLibrary
{
	/// <summary>
	/// Shows the library's message boxes.
	/// </summary>
	public static class PELDEBEXMessageBox
	{
		/// <summary>
		/// Shows a message box owned by the given window and returns the button that closed it.
		/// </summary>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(owner, text, caption, buttons, icon);
		}
	}
}
