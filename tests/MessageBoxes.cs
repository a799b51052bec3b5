/*
 * Opens a message box on a separate STA thread and polls the open forms until the box appears. It
 * then reads the caption, text and icon through the form's own thread, closes the box and waits
 * for the thread to end. Any exception thrown on that thread is turned into a test failure.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
	static class MessageBoxes
	{
		/// <summary>
		/// The box is found by type among all open forms, so two callers running at once could find
		/// each other's boxes. The lock lets only one run at a time.
		/// </summary>
		static readonly object oneAtATime = new object();

		/// <summary>Runs show on its own thread, reads the message box it opens (caption, text, icon) and closes it.</summary>
		public static object[] ShowAndClose(Action show)
		{
			lock (oneAtATime)
				return ShowAndCloseAlone(show);
		}

		static object[] ShowAndCloseAlone(Action show)
		{
			Exception failure = null;
			// As a background thread, a box that never closes cannot keep the test process alive.
			// The exception is kept so that Assert.Null can report it on the test thread.
			var thread = new Thread(() => { try { show(); } catch (Exception e) { failure = e; } }) { IsBackground = true };
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			Form form = null;
			// Polls at most 200 times, 50 ms apart, which gives the box about 10 seconds to
			// appear.
			for (int i = 0; i < 200 && form == null; i++)
			{
				Thread.Sleep(50);
				form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
			}
			Assert.NotNull(form);
			FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			FieldInfo icon = form.GetType().GetField("icon_image", BindingFlags.Instance | BindingFlags.NonPublic);
			// The fields are read through Invoke because the form belongs to the thread that
			// showed it.
			var seen = (object[])form.Invoke((Func<object[]>)(() => new[] { form.Text, text.GetValue(form), icon.GetValue(form) }));
			form.Invoke((Action)form.Close);
			// Waits for show to return once its box is closed.
			Assert.True(thread.Join(10000));
			Assert.Null(failure);
			return seen;
		}
	}
}
