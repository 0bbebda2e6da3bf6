/*
 * Drives the Send Items dialog through its accept and cancel buttons, its named list boxes and the
 * shared LanguageService, with RecordingSendHandler supplying two items and two users and
 * recording, or failing, the send it receives. Each test that switches language restores
 * m_originalLanguage in a finally block, since the culture is static and outlives the test.
 * Parallel runs are turned off because the tests share that culture and Application.OpenForms.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Language;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELDEBEX.Library.SendItems.Tests
{
	/// <summary>
	/// Runs the Send Items dialog as a calling program does, with a handler of the test's own.
	/// </summary>
	public class frmSendItemsTests
	{
		private readonly RecordingSendHandler m_handler = new RecordingSendHandler();
		/// <summary>
		/// xUnit builds a new instance for each test, so this captures the culture before that test
		/// calls SetLanguage.
		/// </summary>
		private readonly string m_originalLanguage = CultureInfo.CurrentUICulture.Name;

		[Fact]
		public void OpeningListsTheItemsAndTheUserNames()
		{
			using (frmSendItems form = new frmSendItems(m_handler))
			{
				Assert.Equal(new object[] { "Report.pdf", "Budget.xlsx" }, ListItems(form, "m_lstFrom"));
				Assert.Equal(new object[] { "alice", "bob" }, ListItems(form, "m_lstTo"));
			}
		}

		[Fact]
		public void SendHandsTheSelectedItemsUsersAndDialogToTheHandlerAndEndsWithOk()
		{
			using (frmSendItems form = new frmSendItems(m_handler))
			{
				List(form, "m_lstFrom").SelectedIndex = 1;
				List(form, "m_lstTo").SelectedIndex = 0;
				// The list selections are set before showing; the click runs from Shown, so it
				// happens inside ShowDialog's modal loop.
				form.Shown += (sender, e) => form.AcceptButton.PerformClick();
				Assert.Equal(DialogResult.OK, form.ShowDialog());
				Assert.Equal(new object[] { "Budget.xlsx" }, m_handler.SentArgs.Items);
				// Assert.Same requires the very UserItem instance from the handler's own Users
				// array.
				Assert.Same(m_handler.Users[0], Assert.Single(m_handler.SentArgs.Users));
				Assert.Same(form, m_handler.SentFrom);
			}
		}

		[Fact]
		public void AFailedSendShowsTheWarningAndKeepsTheDialogOpen()
		{
			m_handler.Failure = new InvalidOperationException("The send failed.");
			Form warning = null;
			string warningText = null;
			bool openAfterFailure = false;
			DialogResult resultAfterFailure = DialogResult.None;
			using (frmSendItems form = new frmSendItems(m_handler))
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				// The warning is modal: the timer ticks inside its message loop, reads it (Mono keeps the text in msgbox_text) and closes it.
				timer.Tick += (sender, e) =>
				{
					// Any open form other than the dialog is taken to be the warning, which holds
					// only while no other forms are open.
					warning = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open != form);
					if (warning != null)
					{
						timer.Stop();
						warningText = (string)warning.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(warning);
						warning.Close();
					}
				};
				form.Shown += (sender, e) =>
				{
					timer.Start();
					// The click stays inside the modal warning until the timer closes it, so the
					// next two lines see the state after the failure.
					form.AcceptButton.PerformClick();
					openAfterFailure = form.Visible;
					resultAfterFailure = form.DialogResult;
					// Cancel then ends the dialog so ShowDialog returns and the assertions below
					// can run.
					form.CancelButton.PerformClick();
				};
				Assert.Equal(DialogResult.Cancel, form.ShowDialog());
			}
			// The caption and text are compared with string-table entries in the current language
			// rather than with literal text.
			Assert.Equal(LanguageService.GetString(126), warning.Text);
			Assert.Equal(LanguageService.GetString(46), warningText);
			Assert.True(openAfterFailure);
			Assert.Equal(DialogResult.Cancel, resultAfterFailure);
		}

		[Fact]
		public void CancelEndsTheDialogWithCancel()
		{
			using (frmSendItems form = new frmSendItems(m_handler))
			{
				form.Shown += (sender, e) => form.CancelButton.PerformClick();
				Assert.Equal(DialogResult.Cancel, form.ShowDialog());
				Assert.Null(m_handler.SentArgs);
			}
		}

		[Fact]
		public void TheOpenDialogFollowsAChangeOfLanguageAndBack()
		{
			using (frmSendItems form = new frmSendItems(m_handler))
			{
				string title = form.Text;
				try
				{
					LanguageService.SetLanguage("de");
					// The title is checked right after SetLanguage with no message pumping, so the
					// change must reach the dialog synchronously on this thread.
					Assert.Equal("Elemente senden", form.Text);
					Assert.Equal("&Senden", ((Control)form.AcceptButton).Text);
				}
				finally
				{
					LanguageService.SetLanguage(m_originalLanguage);
				}
				Assert.Equal(title, form.Text);
			}
		}

		[Fact]
		public void ADisposedDialogNoLongerFollowsTheLanguage()
		{
			frmSendItems form = new frmSendItems(m_handler);
			string title = form.Text;
			// The dialog is disposed before the switch; an unchanged title shows it no longer
			// reacts to LanguageChanged.
			form.Dispose();
			try
			{
				LanguageService.SetLanguage("de");
				Assert.Equal(title, form.Text);
			}
			finally
			{
				LanguageService.SetLanguage(m_originalLanguage);
			}
		}

		[Fact]
		public void AChangeOnAnotherThreadReachesTheOpenDialog()
		{
			using (frmSendItems form = new frmSendItems(m_handler))
			{
				form.Show();
				try
				{
					// SetLanguage runs on a worker thread; the loop then pumps messages up to 100
					// times with 10 ms pauses, about one second, so a change sent to the dialog's
					// thread can be applied.
					Thread thread = new Thread(() => LanguageService.SetLanguage("de"));
					thread.Start();
					thread.Join();
					for (int i = 0; i < 100 && form.Text != "Elemente senden"; i++)
					{
						Application.DoEvents();
						Thread.Sleep(10);
					}
					Assert.Equal("Elemente senden", form.Text);
				}
				finally
				{
					LanguageService.SetLanguage(m_originalLanguage);
				}
			}
		}

		private static object[] ListItems(Form form, string name)
		{
			return List(form, name).Items.Cast<object>().ToArray();
		}

		private static ListBox List(Form form, string name)
		{
			// Searching all children finds lists inside panels; index 0 throws if no control has
			// that name.
			return (ListBox)form.Controls.Find(name, true)[0];
		}
	}

	/// <summary>
	/// A calling program's handler: two items, two users, and a record of the send that it was handed.
	/// </summary>
	public class RecordingSendHandler : ISendHandler
	{
		/// <summary>
		/// Send records its arguments before throwing Failure, so SentArgs and SentFrom are filled
		/// even for a failed send.
		/// </summary>
		public Exception Failure;
		public SendArgs SentArgs;
		public Form SentFrom;

		public object[] Items { get; } = { "Report.pdf", "Budget.xlsx" };

		public UserItem[] Users { get; } = { new UserItem { Name = "alice" }, new UserItem { Name = "bob" } };

		public void Send(SendArgs sendArgs, Form form)
		{
			SentArgs = sendArgs;
			SentFrom = form;
			if (Failure != null)
			{
				throw Failure;
			}
		}
	}
}
