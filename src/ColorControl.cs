/*
 * Converts between Color values and three-element decimal R,G,B string arrays, and reads the
 * transparent color from the settings that Common.createInitializer supplies.
 */
using System;
using System.Drawing;	//Colorに必要

namespace evnonix
{
	/// <summary>
	/// ColorControl の概要の説明です。
	/// </summary>
	public class ColorControl
	{
		Initializer initializer;

		public ColorControl()
		{
			initializer = Common.createInitializer();
		}

		//	透過色を返します
		public Color getTransparentColor(){
			Color color;
			color = new Color();
			string trans = initializer.getValue(Difinition.TRANSPARENT_COLOR);
			string[] rgb = trans.Split(',');
			// The setting must look like "r,g,b" with each part from 0 to 255. Any parts after the
			// third are ignored, and alpha is always 255. Non-numeric text makes Int32.Parse
			// throw, and values outside 0–255 make FromArgb throw.
			color = Color.FromArgb(Int32.Parse(rgb[0]),Int32.Parse(rgb[1]),Int32.Parse(rgb[2]));
			return color;
		}	

		//	RGBの String配列 から色を返します
		public static Color getColorRGBStr(string[] s){
			return Color.FromArgb(Int32.Parse(s[0]),Int32.Parse(s[1]),Int32.Parse(s[2]));
		}

		public static string[] getRGBStrFromColor(Color c){
			string[] rgb = new string[3];
			rgb[0] = c.R.ToString();
			rgb[1] = c.G.ToString();
			rgb[2] = c.B.ToString();
			return rgb;
		}
	}
}
