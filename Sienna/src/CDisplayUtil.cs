/*
 * Sets the text of the main window's two status-bar labels from any thread. Each public method
 * picks a label and calls UpdatePanel, which looks up the open form named Form1. When the call
 * comes from another thread, UpdatePanel re-enters itself through Control.Invoke, so the label is
 * only written on the thread that owns the form.
 */
using System.Windows.Forms;

// writes to the status bar of the main window, also from worker threads
public static class CDisplayUtil
{
    private delegate void UpdatePanelDelegate(string text, bool statusPanel);

    public static void UpdateStatusPanel(string text)
    {
        UpdatePanel(text, true);
    }

    public static void UpdateLocationPanel(string text)
    {
        UpdatePanel(text, false);
    }

    private static void UpdatePanel(string text, bool statusPanel)
    {
        Sienna.Form1 form = (Sienna.Form1)Application.OpenForms["Form1"];
        // With no open Form1 the text is dropped without an error.
        if (form == null)
        {
            return;
        }
        if (form.InvokeRequired)
        {
            // Invoke blocks until the UI thread has run the call. In that nested call
            // InvokeRequired is false, so it falls through to the label branches.
            form.Invoke(new UpdatePanelDelegate(UpdatePanel), new object[] { text, statusPanel });
        }
        else if (statusPanel)
        {
            form.toolStripStatusLabelMessages.Text = text;
        }
        else
        {
            form.toolStripStatusLabelLocation.Text = text;
        }
    }
}
