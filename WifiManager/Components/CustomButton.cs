/*
 * A Button that, on every paint, sets its font to the controller's shared button font and aligns
 * its text middle-left.
 */
using System.Windows.Forms;
using System.Drawing;

namespace WifiManager.Components
{
	public class CustomButton : Button
	{
		public CustomButton()
		{
			Paint += OnPaint;
		}
		
		private void OnPaint(object sender, PaintEventArgs e)
		{
			Font = Controller.ButtonFont;
			TextAlign = ContentAlignment.MiddleLeft;
		}
	}
}
