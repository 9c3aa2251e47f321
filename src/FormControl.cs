using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;	//DllImportに必要

namespace evnonix {
	///
	/// FormControl の概要の説明です。
	/// 
	/// フォームの表示などを定義します。
	/// コンストラクタに input メソッド定義、form load などのイベントで、
	/// appear メソッドを呼んで下さい。
	/// コンストラクタに output メソッド定義、その他 form close で、invisible メソッドを呼んで下さい。
	public class FormControl {

		Form FORM;

		int    move_position ;
		int    move_X        ;
		int    move_Y        ;
		int    stretch_position ;
		int    stretch_W        ;
		int    stretch_H        ;
		int    sleep ;
		Initializer initializer;
		int extend_X;
		int extend_Y;

		
		[DllImport("gdi32.dll")]
		private static extern IntPtr CreateRoundRectRgn(
			     int nLeftRect ,     // x-coordinate of upper-left corner
			     int nTopRect ,      // y-coordinate of upper-left corner
			     int nRightRect ,    // x-coordinate of lower-right corner
			     int nBottomRect ,   // y-coordinate of lower-right corner
			     int nWidthEllipse , // width of ellipse
		         int nHeightEllipse   
		         );

		/// <summary>
		/// The region is built here from the form's size at this moment, so the form must already
		/// have its final size or stretch/extend must be called later.
		/// </summary>
		public FormControl( Form f ){
			initializer = Common.createInitializer ();
			FORM = f ;
			sleep = 5 ; // 高性能マシンには不向きですが。
			this.setRoundRect();
		}
		
		//	拡張コンストラクタ
		public FormControl( Form f ,int x , int y ){
			initializer = Common.createInitializer ();
            FORM = f ;
			sleep = 5 ; // 高性能マシンには不向きですが。
			extend_X = x; extend_Y = y;
			this.setRoundRect();
		}

		/// 素人が作りますから、予期せぬ挙動をすることがあります。
		/// Close するときメソッドの呼び出しが間に合わないことがあります。
		
		//	Form が消える時
		public  void invisible(){
			// Runs the fade on the form's UI thread; the form must have a handle, or Invoke
			// throws.
			FORM.Invoke(new delegate1(dele_invisible));
		}
		private void dele_invisible(){
			// Fades in steps of 0.1; for example, Opacity 0.8 gives cnt 8, which takes 9 steps of
			// sleep ms each and ends at 0. The UI thread is blocked for the whole fade.
			int cnt = ( int ) ( FORM.Opacity * 10 );
			for ( double i = cnt ; i >= 0 ; i -- ) {
				System.Threading.Thread.Sleep ( sleep );
				FORM.Opacity = i  / 10 ;
			}
		}

		//	form が浮く時
		public  void appear(){
			FORM.Invoke(new delegate1(dele_appear));
		}
		private void dele_appear(){
            // OPACTY_GAP is the final opacity for the fade-in; a value of 0.9 gives 10 steps, from
            // 0.0 to 0.9.
            double end =  double.Parse(initializer.getValue(Difinition.OPACTY_GAP));
			FORM.Opacity = 0;
			// A setting of "0" means topmost; any other value means not topmost.
			if("0".Equals(initializer.getValue(Difinition.TOPMOST))){
				FORM.TopMost = true;
			}else{
				FORM.TopMost = false;
            }
			FORM.Visible = true;
			for ( double i = 0 ; i <= end * 10 ; i++ ) {
				System.Threading.Thread.Sleep ( sleep ) ;
				FORM.Opacity = i / 10 ;
			}
		}

		//	form が浮く時
		public  void appear2(){
			FORM.Invoke(new delegate1(dele_appear2));
		}
		private void dele_appear2(){
			double end =  double.Parse(initializer.getValue(Difinition.FORM_OPACITY));
			FORM.Visible = true;
			// The loop starts at the raw Opacity but divides by 10, so a current opacity of 0.5
			// restarts at 0.05 rather than at 0.5.
			for ( double i = FORM.Opacity; i <= end * 10 ; i++ ) {
				System.Threading.Thread.Sleep ( sleep ) ;
				FORM.Opacity = i / 10 ;
			}
		}
		
		//	デリゲートのシグネチャ
		private delegate void delegate1();
		
		//	form の移動	
		public void move(int type , MouseEventArgs e ){
			switch ( type ){
				case 0 :
					if ( e.Button == MouseButtons.Left ) {
						move_position = 1 ;
						move_X = e.X ;
						move_Y = e.Y ;
					}
					break;
				case 1 :
					if ( move_position == 1 ){
						FORM.Left += ( e.X - move_X ) ;
						FORM.Top += ( e.Y - move_Y ) ;
					}
					break;
				case 2 :
					move_position = 0 ;
					break;
			}
		}
		
		//	form のサイズ変更
		public void stretch(int type , MouseEventArgs e ){
			switch ( type ){
				case 0 :
					if ( e.Button == MouseButtons.Left ) {
						stretch_position = 1 ;
						stretch_H = FORM.Height ;
						stretch_W = FORM.Width ;
					}
					break;
				case 1 :
					if ( stretch_position == 1 ){
						// e is relative to the control the press came from, so the new size is the
						// starting size plus the cursor offset. The corners are rebuilt after each
						// resize.
						FORM.Height = stretch_H + e.Y  ;
						FORM.Width = stretch_W + e.X  ;
						this.setRoundRect();
					}
					break;
				case 2 :
					stretch_position = 0 ;
					break;
			}
		}

		//	defで指定したサイズに変更
		public void extend(){
			FORM.Invoke(new delegate1(dele_extend));
		}

		public void dele_extend(){
			FORM.Width = extend_X;
			FORM.Height = extend_Y;
			this.setRoundRect();

		}
		//	角を丸める。
		private void setRoundRect(){
			// Corner radius is fixed at 15 px. The region is rebuilt from the current size, so the
			// region must be reset after every resize. FromHrgn copies the handle's region, so the
			// handle and the region replaced are released here.
			IntPtr hrgn = CreateRoundRectRgn(0, 0, FORM.Width , FORM.Height , 15 , 15);
			Region old = FORM.Region;
			FORM.Region = Region.FromHrgn(hrgn);
			FORM.Region.ReleaseHrgn(hrgn);
			if(old != null) old.Dispose();
		
		}
	}
}
