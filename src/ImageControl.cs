/*
 * Recolors, or resizes, the bitmap given at construction. Each pixel is sorted by whether it
 * matches the configured transparent color. The recoloring methods build a new 32bpp ARGB bitmap
 * pixel by pixel and leave the source unchanged. resizeBitmap draws a scaled copy instead.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;	//ImageAttribytesに必要
using System.Drawing.Drawing2D;	//Drawing2Dに必要

namespace evnonix
{
	/// <summary>
	/// ImageControl の概要の説明です。
	/// use : Bitmap , Drawing
	/// </summary>
	public class ImageControl
	{
		Initializer initializer;
		Bitmap BITMAP;

		public ImageControl(Bitmap b)
		{
			initializer = Common.createInitializer();
			BITMAP = b;
		}

		//	下地を透過する
		public Bitmap transrateBitmap(){
			int x = BITMAP.Width;
			int y = BITMAP.Height;
			ColorControl cc = new ColorControl();
			Color _clr = cc.getTransparentColor();
			Bitmap _b;
			_b = new Bitmap(x,y,PixelFormat.Format32bppArgb);

			for(int i = 0 ;i < y ; i++ ){
				for(int j = 0; j < x ; j ++){
					Color tmp = BITMAP.GetPixel(j,i);

					// Both colors are unnamed, so the ToString comparison succeeds only when all
					// four ARGB components match. The key color has alpha 255, so partly
					// transparent pixels never count as key pixels.
					if(!tmp.ToString().Equals(_clr.ToString())){
						_b.SetPixel(j,i,tmp);
					}else{
						_b.SetPixel(j,i,Color.Transparent);
					}
				}
			}
			return _b;
		}

		//	オーバーロード
		public Bitmap transrateBitmap(Color c){
			int x = BITMAP.Width;
			int y = BITMAP.Height;
			ColorControl cc = new ColorControl();
			Color _clr = cc.getTransparentColor();
			Bitmap _b;
			_b = new Bitmap(x,y,PixelFormat.Format32bppArgb);
			for(int i = 0 ;i < y ; i++ ){
				for(int j = 0; j < x ; j ++){
					Color tmp = BITMAP.GetPixel(j,i);
					if(!tmp.ToString().Equals(_clr.ToString())){
						_b.SetPixel(j,i,c);
					}else{
						_b.SetPixel(j,i,_clr);
					}
				}
			}
			return _b;
		}
		
		//	文字部分のみ、指定した色にする
		public Bitmap convertBitmap(Color front){
			int x = BITMAP.Width;
			int y = BITMAP.Height;
			Bitmap _b;
			_b = new Bitmap(x,y,PixelFormat.Format32bppArgb);
			ColorControl cc = new ColorControl();
			Color _clr = cc.getTransparentColor();

			for(int i = 0 ;i < y ; i++ ){
				for(int j = 0; j < x ; j ++){
					Color tmp = BITMAP.GetPixel(j,i);

					if(!tmp.ToString().Equals(_clr.ToString())){
						_b.SetPixel(j,i,front);
					}else{
						_b.SetPixel(j,i,tmp);
					}
				}
			}
			return _b;
		}

		//	文字部分を指定した色にして、下地に指定色を付ける
		public Bitmap convertBitmap(Color front, Color back){
			int x = BITMAP.Width;
			int y = BITMAP.Height;
			Bitmap _b;
			_b = new Bitmap(x,y,PixelFormat.Format32bppArgb);
			ColorControl cc = new ColorControl();
			Color _clr = cc.getTransparentColor();

			for(int i = 0 ;i < y ; i++ ){
				for(int j = 0; j < x ; j ++){
					if(!BITMAP.GetPixel(j,i).ToString().Equals(_clr.ToString())){
						_b.SetPixel(j,i,front);
					}else{
						_b.SetPixel(j,i,back);
					}
				}
			}
			return _b;
		}

		//	リサイズ
		public Bitmap resizeBitmap(int w ,int h){
			try
			{
				//	新たなサイズを指定して空のBitmapを作る
				Bitmap _bmp = new Bitmap( w, h );

				//	その空のBitmapにGraphicsクラスを作る
				Graphics _g = Graphics.FromImage( _bmp ); 

				//	InterpolationModeプロパティの設定	
				_g.InterpolationMode = InterpolationMode.HighQualityBilinear;

				//	Graphicsクラスを介して、sourceImageの画像を書きロード
				_g.DrawImage( BITMAP, 0, 0, w, h );
				_g.Dispose();

				//	最後に返す
				return _bmp;

			}
			catch (Exception)
			{
				// On failure the source bitmap itself is returned, not a copy. For example, a zero
				// or negative w or h makes the Bitmap constructor throw.
				return BITMAP;
			}
		}	
	}
}
