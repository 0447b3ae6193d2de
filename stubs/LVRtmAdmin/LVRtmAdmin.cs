// Stand-in for LVRtmAdmin.exe, the RTM administrator tool of the product (not in this repository),
// started by the trainer's Tools menu: a window editing the RTM address and the default RTM model
// of AdminSettings.xml, and the administrator password (stored encrypted) when one is typed.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RaltaLia.LVRtmAdmin;
using RaltaLia.Util;

namespace LVRtmAdmin
{
    public static class Program
    {
        private static readonly string[] Nodes = { "RtmAddress", "DefaultRtmModel" };

        [STAThread]
        public static void Main()
        {
            XmlAdminSettings settings = new XmlAdminSettings();
            Form form = new Form { Text = "LVRtmAdmin", ClientSize = new Size(300, 128), FormBorderStyle = FormBorderStyle.FixedDialog };
            TextBox[] boxes = new TextBox[Nodes.Length];
            for (int i = 0; i < Nodes.Length; i++)
            {
                form.Controls.Add(new Label { Text = Nodes[i], Location = new Point(10, 13 + 28 * i), AutoSize = true });
                boxes[i] = new TextBox { Text = settings.GetSetting(Nodes[i]), Location = new Point(130, 10 + 28 * i), Width = 160 };
                form.Controls.Add(boxes[i]);
            }
            form.Controls.Add(new Label { Text = "Password", Location = new Point(10, 13 + 28 * Nodes.Length), AutoSize = true });
            TextBox password = new TextBox { UseSystemPasswordChar = true, Location = new Point(130, 10 + 28 * Nodes.Length), Width = 160 };
            form.Controls.Add(password);
            Button ok = new Button { Text = "OK", Location = new Point(215, 96), DialogResult = DialogResult.OK };
            form.Controls.Add(ok);
            form.AcceptButton = ok;
            if (form.ShowDialog() != DialogResult.OK) return;
            if (!settings.FileExists())
            {
                Directory.CreateDirectory(Path.GetDirectoryName(RaltaLia.RadarCommon.XMLLVRtsSettings.adminSettingsPath));
                settings = new XmlAdminSettings();
            }
            settings.CreateNode("", "Settings", null);
            for (int i = 0; i < Nodes.Length; i++)
            {
                if (!settings.NodeExist(Nodes[i])) settings.CreateNode("Settings", Nodes[i], new[] { "Value" });
                settings.ChangeAttribute("Settings", Nodes[i], "Value", boxes[i].Text);
            }
            if (password.Text.Length == 0) return;
            if (!settings.NodeExist("Password")) settings.CreateNode("Settings", "Password", new[] { "Value" });
            settings.ChangeAttribute("Settings", "Password", "Value", LVXmlFileSettings.EncryptValue(password.Text));
        }
    }
}
