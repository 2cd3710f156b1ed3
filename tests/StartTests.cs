/*
 * End-to-end tests. One inserts two songs, opens MainForm and checks the items it lists. The other
 * runs Support.CheckForUpdate against a local TCP listener set as the default web proxy. It
 * captures the message box text for each reply and compares it with the expected notice.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Scheduler;
using Sheduler;
using Xunit;

public class StartTests
{
	[Fact]
	public void MainFormListsTheSongs()
	{
		Database db = new Database();
		db.DoInsert("INSERT INTO songs (artist, title, filename, length, year, genre, album) VALUES ('Start Test', 'First Song', '/music/first.mp3', 215000, 2019, 'Pop', 'Dawn')");
		long firstId = db.LastRowId;
		// This row has an empty artist, so its list text falls back to "[T] " plus the file name.
		db.DoInsert("INSERT INTO songs (artist, title, filename, length) VALUES ('', 'No Artist', '/music/start_test.mp3', 12000)");
		long secondId = db.LastRowId;
		try {
			using (MainForm form = new MainForm()) {
				// Show raises Load, which calls LoadSongs, so the list is filled before it is
				// searched.
				form.Show();
				Application.DoEvents();
				ListView list = null;
				foreach (Control control in form.Controls) {
					// The ?? keeps the first ListView found, and the menu strip yields null from
					// the as-cast.
					list = list ?? control as ListView;
				}

				SongListItem first = null, second = null;
				foreach (SongListItem item in list.Items) {
					if (item.Text == "Start Test - First Song") first = item;
					if (item.Text == "[T] start_test") second = item;
				}
				// Lengths are milliseconds: 215000 is 3 min 35 s, and 12000 is 12 s.
				Assert.Equal("00:03:35", first.SubItems[1].Text);
				Assert.Equal("00:00:12", second.SubItems[1].Text);
				Assert.Equal(first.Text, first.Combined);
				Assert.Contains("Last played: Never", first.ToolTipText);
				Assert.Contains("Album: Dawn", first.ToolTipText);
				// Closes the toast that LoadSongs showed so it stays out of the later tests.
				Toast.Close();
			}
		} finally {
			db.DoInsert("DELETE FROM songs WHERE id IN (" + firstId + ", " + secondId + ")");
			db.CloseConnection();
		}
	}

	[Fact]
	public void UpdateCheckTellsOfNewerVersionsAndErrors()
	{
		// Under the test runner Application.ProductVersion is the calling assembly's: Support's is the program's.
		Version current = new Version(typeof(Support).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion);
		// One major version above the program's own, so it must be reported as new.
		Version newer = new Version(current.Major + 1, 0);
		string download = Environment.NewLine + "Open www.elrefen.example/radio-workstation/download for more information.";

		// A newer version gives the download notice and an equal one gives the up-to-date notice
		// only with showAnyInfo. An older or empty reply shows no box, and an unparsable reply
		// shows an error box.
		Assert.Equal("New version " + newer + download, CheckAgainst(newer.ToString(), false));
		Assert.Equal("No new versions is available at this time.", CheckAgainst(current.ToString(), true));
		Assert.Null(CheckAgainst("0.1", false));
		Assert.Equal("Error checking update.", CheckAgainst("not a version", false));
		Assert.Null(CheckAgainst("", true));
	}

	/// <summary>
	/// Runs the update check with a listener of this test as the proxy, answering with the given
	/// reply, and returns the text of the message box that it showed, or null.
	/// </summary>
	private static string CheckAgainst(string reply, bool showAnyInfo)
	{
		// Port 0 lets the system pick a free port, which is read back from LocalEndpoint for the
		// proxy address.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Thread server = new Thread(() => {
			using (TcpClient client = listener.AcceptTcpClient()) {
				NetworkStream stream = client.GetStream();
				StreamReader request = new StreamReader(stream);
				// Reads the request's header lines up to the blank line that ends them, and only
				// then answers.
				while (request.ReadLine() != "") {
				}
				byte[] body = Encoding.UTF8.GetBytes(reply);
				// Content-Length and "Connection: close" tell the client where the reply ends.
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(body, 0, body.Length);
			}
		});
		server.Start();

		string shown = null;
		// The message box blocks CheckForUpdate, so a WinForms timer on this thread polls the open
		// forms. It reads the private msgbox_text field from the form that has one, then closes
		// that form so the call can return.
		System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();
		closer.Interval = 100;
		closer.Tick += (sender, e) => {
			foreach (Form form in Application.OpenForms) {
				FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				if (text != null) {
					shown = (string)text.GetValue(form);
					form.Close();
					return;
				}
			}
		};
		closer.Start();
		// Pointing the default proxy at the listener sends the update request to this test's
		// server, whatever address it names.
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		try {
			Support.CheckForUpdate(showAnyInfo);
		} finally {
			closer.Stop();
			// The join is bounded at five seconds so a server thread still waiting for a client
			// cannot hang the test, and stopping the listener then frees the port.
			server.Join(5000);
			listener.Stop();
		}
		return shown;
	}
}
