using System;
using System.Collections;	//必須
using System.IO;
using System.Text;	//必須

namespace evnonix
{
	/// <summary>
	/// txt ファイルのみ対応です。
	/// </summary>
	public class HolidayTable:Hashtable
	{

		///	コンストラクタは、ファイル名 
		public HolidayTable(string fname , string sub)
		{
			// Falls back to sub when fname is missing; if sub is also missing, the constructor
			// throws.
			if ( ! File.Exists ( fname ) ) {
				fname = sub ;
			}
			StreamReader sr = new StreamReader ( fname ,Encoding.GetEncoding(932)) ;
			string linestr;
			try {
				while ( (linestr = sr.ReadLine () ) != null ) {
					string[] datas = new string[2];
					datas = linestr.Split ( ',' );	//	ハッシュマップに詰める
					// Each line must be "key,value"; a line without a comma throws, and a repeated
					// key throws too. The file is closed either way.
					this.Add ( datas[0] , datas[1] );
				}
			} finally {
				sr.Close ();
			}
		}

		//	指定した日が、holiday.hoiday にあるかどうか調べる
		public  string isHoliday ( string y ) {
			string sentence = Common.null2none ( (string)this[y] ) ;
			return sentence ; 
		}

	}

}
