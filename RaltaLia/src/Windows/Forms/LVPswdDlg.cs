using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Asks for the administrator password before a protected form opens. Once the password was
    /// right, the application code is unlocked for the rest of the session (CheckAppCD).
    /// </summary>
    public class LVPswdDlg : LVForm
    {
        private static HashSet<string> sUnlockedCodes = new HashSet<string>();
        private string mAppCode, mEncryptedPassword;
        private TextBox mPassword = new TextBox { UseSystemPasswordChar = true, Location = new Point(12, 15), Width = 200 };

        public LVPswdDlg(string appCode, string encryptedPassword)
        {
            mAppCode = appCode;
            mEncryptedPassword = encryptedPassword;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 50);
            Button ok = new Button { Text = "OK", Location = new Point(220, 13) };
            ok.Click += OnOk;
            AcceptButton = ok;
            Controls.AddRange(new Control[] { mPassword, ok });
        }

        /// <summary>True when the password of that application code was given in this session.</summary>
        public static bool CheckAppCD(string appCode)
        {
            return sUnlockedCodes.Contains(appCode);
        }

        /// <summary>Asks for the password; when it is right, opens the form as a dialog of the owner.</summary>
        public DialogResult ShowDialog(Form formToOpen, IWin32Window owner)
        {
            DialogResult result = ShowDialog(owner);
            if (result == DialogResult.OK) formToOpen.ShowDialog(owner);
            return result;
        }

        private void OnOk(object sender, EventArgs e)
        {
            if (RaltaLia.Util.LVXmlFileSettings.EncryptValue(mPassword.Text) == mEncryptedPassword)
            {
                sUnlockedCodes.Add(mAppCode);
                DialogResult = DialogResult.OK;
            }
            else
            {
                mPassword.SelectAll();
                mPassword.Focus();
            }
        }
    }
}
