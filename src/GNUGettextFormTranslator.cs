/*
 * Translates the visible Text of Windows Forms controls through I18N for a given culture, and can
 * walk the whole child tree. A control qualifies when its own type or any of its base types is in
 * a fixed list.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace monitor
{
	public class GNUGettextFormTranslator
	{
		public static void TranslateControl(Control control, CultureInfo cultureInfo, bool recursive)
		{
			if (IsTranslateableType(control.GetType()))
				if (control.Text.Length > 0)
					control.Text = I18N._(control.Text, cultureInfo);
			if (recursive)
				for (int i = 0; i < control.Controls.Count; i++)
					TranslateControl(control.Controls[i], cultureInfo, recursive);
		}

		/// <summary>
		/// Walks the BaseType chain by full name. SearchPchksForm reaches Form and returns true,
		/// while Panel climbs to Control and returns false.
		/// </summary>
		static private bool IsTranslateableType(Type type)
		{
			string typeName = type.FullName;
			switch (typeName)
			{
				case "System.Windows.Forms.Form":			return true;
				case "System.Windows.Forms.Button":			return true;
				case "System.Windows.Forms.Label":			return true;
				case "System.Windows.Forms.GroupBox":		return true;
				case "System.Windows.Forms.TabPage":		return true;
				case "System.Windows.Forms.CheckBox":		return true;
				case "System.Windows.Forms.RadioButton":	return true;
				case "System.Windows.Forms.ComboBox":		return true;
				case "System.Windows.Forms.Control":		return false;
				default:									return IsTranslateableType(type.BaseType);
			}
		}
	}
}
