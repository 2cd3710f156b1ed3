/*
 * A ListViewItem with an extra Combined string property.
 */
using System.Windows.Forms;
using Oli.Controls;

namespace Sheduler
{
	public class SongListItem: ListViewItem
	{
		public string Combined { get; set; }
	}
}
