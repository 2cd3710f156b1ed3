/*
 * Shows a single shared, borderless, semi-transparent window with centred text, plays the system
 * asterisk sound, and hides the window when its timeout ends or it is clicked. All state is static
 * and built once in the static constructor, so each Show reuses and overwrites the same window
 * instead of stacking messages.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Media;

public class Toast
{

    private static ToastForm frmNotify = new ToastForm();
    private static Label lblNotify = new Label();
    private static Timer tmrNotify = new Timer();

    static Toast()
    {
        // This value never takes effect, because Show sets the interval before it starts the
        // timer.
        tmrNotify.Interval = 40000;

        // The timer tick and a label click both go through Close, which also stops the timer.
        tmrNotify.Tick += (sender, e) => Close();
        lblNotify.Click += (sender, e) => Close();

        frmNotify.SuspendLayout();
        frmNotify.Visible = false;
        frmNotify.Width = 100;
        frmNotify.Height = 30;
        frmNotify.BackColor = Color.Black;
        frmNotify.ForeColor = Color.White;
        frmNotify.ShowInTaskbar = false;
        frmNotify.Opacity = 0;
        frmNotify.Padding = new Padding(4);
        frmNotify.FormBorderStyle = FormBorderStyle.None;
        frmNotify.Controls.Add(lblNotify);

        // A click on the form's padding only hides it, without changing opacity or the timer.
        frmNotify.Click += (sender, e) => frmNotify.Hide();

        lblNotify.TextAlign = ContentAlignment.MiddleCenter;
        lblNotify.Font = new Font("", 10, FontStyle.Regular);
        lblNotify.Dock = DockStyle.Fill;
        frmNotify.ResumeLayout();
    }

    public static void Show(string Message, int Timeout = 4000)
    {
        tmrNotify.Interval = Timeout;

        lblNotify.Text = Message;
        // Width is estimated at 8 pixels per character, so a 25-character message gives a
        // 200-pixel-wide window.
        frmNotify.Width = Message.Length * 8;
        SystemSounds.Asterisk.Play();
        frmNotify.Show();
        // The window is centred horizontally on the primary screen after Show, with its top edge
        // fixed at 300 pixels.
        frmNotify.Left = Screen.PrimaryScreen.Bounds.Width / 2 - frmNotify.ClientSize.Width / 2;
        frmNotify.Top = 300;
        frmNotify.Opacity = 0.8;

        // The timer waits Timeout milliseconds (4000 by default) before its tick calls Close.
        tmrNotify.Start();
    }

    public static void Close()
    {
        // Resetting opacity to 0 keeps the next Show invisible until it sets 0.8.
        frmNotify.Opacity = 0;
        frmNotify.Hide();
        tmrNotify.Stop();
    }
}
