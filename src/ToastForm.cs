using System.Windows.Forms;

/// <summary>
/// The pop-up form behind Toast, which sets it up as a borderless notice.
/// </summary>
public class ToastForm : Form
{
}
