// Stand-in for Ookii.Dialogs.Wpf, which cannot be had here: the VistaSaveFileDialog members the
// program uses, handing on to WPF's Microsoft.Win32.SaveFileDialog (which shows the Vista-style
// dialog itself on Vista and later).
namespace Ookii.Dialogs.Wpf
{
    /// <summary>
    /// The save-file dialog: Filter, DefaultExt and FileName as in SaveFileDialog.
    /// </summary>
    public class VistaSaveFileDialog
    {
        private readonly Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();

        public string Filter
        {
            get { return dialog.Filter; }
            set { dialog.Filter = value; }
        }

        public string DefaultExt
        {
            get { return dialog.DefaultExt; }
            set { dialog.DefaultExt = value; }
        }

        public string FileName
        {
            get { return dialog.FileName; }
            set { dialog.FileName = value; }
        }

        /// <summary>Shows the dialog; true when the user chose a file.</summary>
        public bool? ShowDialog()
        {
            return dialog.ShowDialog();
        }
    }
}
