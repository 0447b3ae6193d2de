using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace RaltaLia.Util
{
	/// <summary>Property grid editor of an image file name: picks the file in an open file dialog.</summary>
	public class LVImageNameEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Images (*.bmp;*.jpg;*.png;*.gif)|*.bmp;*.jpg;*.png;*.gif|*.*|*.*";
				dialog.FileName = value as string;
				return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : value;
			}
		}
	}
}
