using System;
using System.Linq;
using System.Windows.Forms;
using PELDEBEX.Client.Framework.Business;

namespace PELDEBEX.Library.SendItems.Example
{
	/// <summary>
	/// Plays the calling program: shows the Send Items dialog for the command line's items and users.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			using (frmSendItems form = new frmSendItems(new ArgumentsSendHandler(args)))
			{
				Console.WriteLine(form.ShowDialog());
			}
		}
	}

	/// <summary>
	/// Offers the arguments before "--to" as items and those after it as users, and sends by writing each pair to the console.
	/// </summary>
	public class ArgumentsSendHandler : ISendHandler
	{
		public ArgumentsSendHandler(string[] args)
		{
			Items = args.TakeWhile(arg => arg != "--to").ToArray<object>();
			Users = args.SkipWhile(arg => arg != "--to").Skip(1).Select(arg => new UserItem { Name = arg }).ToArray();
		}

		public object[] Items { get; }

		public UserItem[] Users { get; }

		public void Send(SendArgs sendArgs, Form form)
		{
			if (sendArgs.Users.Length == 0)
			{
				throw new InvalidOperationException("No user to send the items to.");
			}
			foreach (object item in sendArgs.Items)
			{
				foreach (UserItem user in sendArgs.Users)
				{
					Console.WriteLine("Sent " + item + " to " + user.Name);
				}
			}
		}
	}
}
