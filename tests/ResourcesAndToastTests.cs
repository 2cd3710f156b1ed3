/*
 * Checks the embedded bitmap and string resources. It also checks that Toast shows its text in a
 * ToastForm, hides it after the timeout, and hides it at once on Close.
 */
using System;
using System.Windows.Forms;
using Xunit;

public class ResourcesAndToastTests
{
	[Fact]
	public void ResourcesHoldTheBitmapsAndTheString()
	{
		Assert.Equal(16, Sheduler.Properties.Resources.scheduler.Width);
		Assert.Equal(" new string entry 1", Sheduler.Properties.Resources._new_string_entry_1);
	}

	[Fact]
	public void ToastShowsTheMessageUntilItsTimeoutOrClose()
	{
		Toast.Show("Toast test", 300);
		Form popup = FindToast();
		Assert.True(popup.Visible);
		Assert.Equal("Toast test", popup.Controls[0].Text);

		DateTime deadline = DateTime.Now.AddSeconds(10);
		// DoEvents handles pending window messages so the 300 ms timeout can take effect on this
		// thread, and the 10-second deadline bounds the wait.
		while (popup.Visible && DateTime.Now < deadline) {
			Application.DoEvents();
		}
		Assert.False(popup.Visible);

		Toast.Show("Closed by hand", 60000);
		// The second message is expected to reuse the same ToastForm found earlier.
		Assert.True(popup.Visible);
		Toast.Close();
		Assert.False(popup.Visible);
	}

	private static Form FindToast()
	{
		foreach (Form form in Application.OpenForms) {
			if (form is ToastForm) {
				return form;
			}
		}
		return null;
	}
}
