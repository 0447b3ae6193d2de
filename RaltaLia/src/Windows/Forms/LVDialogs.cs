/*
 * Defines the program's small fixed dialogs (an about box, a firmware password prompt, a firmware
 * failure prompt and an error message box), each built in code on LVForm with its controls laid
 * out at fixed pixel positions. Each constructor makes a fixed-size dialog without maximize,
 * minimize or a taskbar entry, then adds its controls. Callers fill the public properties before
 * showing a form and read the answer from the DialogResult, from PasswordBoxText or from ShowForm
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    /// <summary>About box: title bar, software name, version and copyright years.</summary>
    public class LVAboutForm : LVForm
    {
        /// <summary>
        /// The labels size themselves to their text, so long values widen them rather than being
        /// cut.
        /// </summary>
        private Label mSoftName = new Label { AutoSize = true, Location = new Point(60, 15), Font = new Font("Arial", 10, FontStyle.Bold) };
        private Label mVersion = new Label { AutoSize = true, Location = new Point(60, 40) };
        private Label mYear = new Label { AutoSize = true, Location = new Point(60, 60) };
        private PictureBox mIcon = new PictureBox { Location = new Point(12, 15), Size = new Size(32, 32) };

        /// <summary>
        /// The OK button is both the accept and the cancel button, so Enter and Escape both end the
        /// dialog with OK.
        /// </summary>
        public LVAboutForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 130);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(235, 95) };
            AcceptButton = CancelButton = ok;
            Controls.AddRange(new Control[] { mIcon, mSoftName, mVersion, mYear, ok });
        }

        /// <summary>
        /// Title is the form's caption, while SoftName, Version and Year only forward to their
        /// labels.
        /// </summary>
        public string Title { get { return Text; } set { Text = value; } }
        public string SoftName { get { return mSoftName.Text; } set { mSoftName.Text = value; } }
        public string Version { get { return mVersion.Text; } set { mVersion.Text = value; } }
        public string Year { get { return mYear.Text; } set { mYear.Text = value; } }

        /// <summary>
        /// The icon is read when the form is shown rather than when it is built, so an Icon
        /// assigned after construction still appears in the picture box.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            if (Icon != null) mIcon.Image = Icon.ToBitmap();
            base.OnShown(e);
        }
    }

    /// <summary>Answer of the firmware update question.</summary>
    public enum FirwareUpdateResult { Update, Close, Retry }

    /// <summary>Answer of the firmware failure form.</summary>
    public enum FirmwareFailureResult { Close, Retry }

    /// <summary>Asks for the password allowing a firmware update.</summary>
    public class LVFirmwareConfirmForm : LVForm
    {
        /// <summary>
        /// The box shows the system's password character instead of the typed text.
        /// </summary>
        private TextBox mPassword = new TextBox { UseSystemPasswordChar = true, Location = new Point(12, 15), Width = 200 };

        /// <summary>
        /// Only an accept button is set, so Enter confirms and Escape has no button to press.
        /// </summary>
        public LVFirmwareConfirmForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 50);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(220, 13) };
            AcceptButton = ok;
            Controls.AddRange(new Control[] { mPassword, ok });
        }

        /// <summary>
        /// The password can only be read: callers take it after the dialog ends.
        /// </summary>
        public string PasswordBoxText { get { return mPassword.Text; } }

        /// <summary>
        /// Clearing the box on each show keeps a reused form from offering the password typed last
        /// time.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            mPassword.Text = "";
            base.OnShown(e);
        }
    }

    /// <summary>Tells that the firmware was not updated; the user retries or closes.</summary>
    public class LVFirmwareFailureForm : LVForm
    {
        /// <summary>
        /// Enter presses Retry and Escape presses Close, which gives DialogResult.Cancel.
        /// </summary>
        public LVFirmwareFailureForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(250, 50);
            Button retry = new Button { Text = "Retry", DialogResult = DialogResult.Retry, Location = new Point(12, 13) };
            Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(160, 13) };
            AcceptButton = retry;
            CancelButton = close;
            Controls.AddRange(new Control[] { retry, close });
        }

        /// <summary>Shows the form; Retry unless the user closes it.</summary>
        public FirmwareFailureResult ShowForm()
        {
            // Every result but Retry maps to Close: the Close button, Escape and the title bar's
            // close box all end with Cancel.
            return ShowDialog() == DialogResult.Retry ? FirmwareFailureResult.Retry : FirmwareFailureResult.Close;
        }
    }

    /// <summary>Window showing an error text.</summary>
    public class LVErrorMessageBox : LVForm
    {
        /// <summary>
        /// The message label is a fixed 336 by 60 pixel area, so a longer text is wrapped within
        /// it.
        /// </summary>
        public LVErrorMessageBox(string message)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 110);
            Label text = new Label { Text = message, Location = new Point(12, 12), Size = new Size(336, 60) };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(273, 78) };
            // The click handler closes the form directly, so OK also dismisses a form opened with
            // Show(), where the button's DialogResult alone has no effect.
            ok.Click += (sender, e) => Close();
            AcceptButton = CancelButton = ok;
            Controls.AddRange(new Control[] { text, ok });
        }
    }
}

namespace RaltaLia.Windows.Forms.Application
{
    /// <summary>Keeps the namespace, which the code imports; a type named Application would make Application.DoEvents() ambiguous.</summary>
    internal static class NamespaceApplication { }
}
