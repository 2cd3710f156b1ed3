/*
 * Builds a window with a Help menu and a details list, and fills the list from every row of the
 * songs table once the form loads. Each row becomes a SongListItem whose text is the combined
 * artist and title from Common. It also gets a formatted length column and a tooltip built from
 * the row, and a toast then reports how many songs were read.
 */
using System.Data;
using System.Windows.Forms;
using Scheduler;

namespace Sheduler
{
	/// <summary>
	/// The main window: the song list and the Help menu.
	/// </summary>
	public class MainForm : Form
	{
		private ListView lvSongs = new ListView();

		public MainForm()
		{
			Text = "Scheduler";
			Width = 800;
			Height = 500;

			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem help = new ToolStripMenuItem("Help");
			help.DropDownItems.Add("Check for updates", null, (sender, e) => Support.CheckForUpdate(true));
			menu.Items.Add(help);

			lvSongs.View = View.Details;
			lvSongs.ShowItemToolTips = true;
			lvSongs.Dock = DockStyle.Fill;
			lvSongs.Columns.Add("Song", 500);
			lvSongs.Columns.Add("Length", 100);

			Controls.Add(lvSongs);
			// The menu is added after the fill-docked list so that docking gives the menu the top
			// edge and the list the rest.
			Controls.Add(menu);
			MainMenuStrip = menu;
			Load += (sender, e) => LoadSongs();
		}

		private void LoadSongs()
		{
			Common common = new Common();
			Database db = new Database();
			DataTable songs = db.GetDataTable("SELECT * FROM songs");
			// The connection is closed as soon as the query returns, because the rows are then
			// held in the DataTable.
			db.CloseConnection();

			foreach (DataRow row in songs.Rows) {
				SongListItem item = new SongListItem();
				item.Combined = common.CombineTitle(row["artist"].ToString(), row["title"].ToString(), row["filename"].ToString());
				item.Text = item.Combined;
				item.SubItems.Add(common.FormatLength2(row["length"].ToString()));
				item.ToolTipText = common.ToolTipCreator(row);
				lvSongs.Items.Add(item);
			}

			Toast.Show(songs.Rows.Count + " songs loaded");
		}
	}
}
