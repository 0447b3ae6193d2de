using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Settings;

namespace RaltaLia
{
	/// <summary>Text of an enum value in the current language: its [Translation] text, else its name.</summary>
	public static class LVDescGetter
	{
		public static string GetTranslateDesc(object enumValue)
		{
			return new EnumerationConverter(enumValue.GetType()).ConvertToString(enumValue);
		}
	}

	/// <summary>A small window showing what the program is doing while it starts; LVSplasher.Close closes it.</summary>
	public static class LVMessagePopper
	{
		private static Form sForm;
		private static Label sLabel;

		/// <summary>Shows the window with the message.</summary>
		public static void Show(string message)
		{
			if (sForm == null)
			{
				sLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
				sForm = new Form { FormBorderStyle = FormBorderStyle.FixedSingle, ControlBox = false, ShowInTaskbar = false, TopMost = true, StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(360, 80) };
				sForm.Controls.Add(sLabel);
				sForm.Show();
			}
			SetMessage(message);
		}

		/// <summary>Changes the message of the window, if shown.</summary>
		public static void SetMessage(string message)
		{
			if (sForm == null) return;
			sLabel.Text = message;
			sForm.Refresh();
		}

		internal static void Close()
		{
			if (sForm == null) return;
			sForm.Close();
			sForm = null;
		}
	}
}

namespace RaltaLia.Components
{
	/// <summary>The start-up window.</summary>
	public static class LVSplasher
	{
		/// <summary>Closes the start-up window (the messages of LVMessagePopper), if shown.</summary>
		public static void Close()
		{
			LVMessagePopper.Close();
		}
	}
}
