/*
 * Declares a contract exposing item and user arrays plus a Send method that takes a Windows Forms
 * form.
 */
using System.Windows.Forms;
using PELDEBEX.Client.Framework.Business;

namespace PELDEBEX.Library.SendItems;

public interface ISendHandler
{
	object[] Items { get; }

	UserItem[] Users { get; }

	void Send(SendArgs sendArgs, Form form);
}
