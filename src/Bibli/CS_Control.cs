/*
 * Filters a TextBox's key presses for a signed decimal: digits, backspace and Enter pass, while a
 * second '.' and any other key are swallowed.
 */
using System.Windows.Forms;

namespace Bibli

{
	public class CS_Control
	{
		static public void  Ctr_double(System.Windows.Forms.KeyPressEventArgs e,TextBox t)
		{
		  switch(e.KeyChar)
			{
				case '\b': 
					break;
				case '\r': 
					break;
				case '.':
                if (t.Text.IndexOf(".", 0) > -1)
					{ e.Handled = true ;}
					return;
					
				case '0':break;

				case '1': break;
				case '2': break;
				case '3': break;		
				case '4':break;		
				case '5':break;
				case '6':break;
				case '7': break;
				case '8': break;
				case '9': break;
				// Toggles the sign: an existing '-' is removed, otherwise the caret moves to 0 so
				// the key inserts '-' first.
				case '-': 
					if(t.Text.IndexOf("-",0)>-1)
						{t.Text=t.Text.Replace("-","");e.Handled = true ;}
					if(t.SelectionStart>0)
						{t.SelectionStart=0;}
					return;
				default:e.Handled = true ;break;
			}
		}
	}
}
