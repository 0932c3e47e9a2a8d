/*
 * A DataGridView that, on every paint, sets the header and row-template fonts to the controller's
 * standard font and the row-template height to 35.
 */
using System.Windows.Forms;
using System.Drawing;

namespace WifiManager.Components
{
	public class CustomDataGridView : DataGridView
	{
		public CustomDataGridView()
		{
			Paint += OnPaint;
		}
		
		private void OnPaint(object sender, PaintEventArgs e)
		{
			ColumnHeadersDefaultCellStyle.Font = RowTemplate.DefaultCellStyle.Font = Controller.StandardFont;
			RowTemplate.Height = 35;
		}
	}
}
