namespace evnonix
{

	using System;
	using System.IO;
	using System.Collections;
	using System.Text;

	/// 初期化ファイルのみ対応です。
	public class Initializer :System.Collections.Hashtable{
		/// <summary>
		/// Reads key=value lines as Shift_JIS (code page 932). A line is skipped when it has one
		/// character or fewer, or when its first character is '#'.
		/// </summary>
		public Initializer(string initfile){
			StreamReader fo = null;
			try {
				fo = new StreamReader ( initfile , Encoding.GetEncoding(932) );
				string tmp;
				while ( (tmp = fo.ReadLine () ) != null ){
					if ( tmp.Length > 1 && ! (tmp.Substring(0 , 1 ).Equals ( "#" ) ) && ! ( tmp.Equals("")) &&  ( tmp != null )){
						string[] dt = new string[2]; // 面倒だけど非コメント行だけ取ってくるのさ
						dt = tmp.Split('=');
						// Only the first two '=' pieces are used, so text after a second '=' is
						// dropped; a line with no '=' throws and ends up in Error. A repeated key
						// throws too.
						this.Add(dt[0].Trim() , dt[1].Trim()); // =前後の空白は消しちゃうさ
					}
				}
			}catch(System.Exception e){
				throw new Error ( e ) ;
			}finally{
				if ( fo != null ) fo.Close();
			}
		}

		/// <summary>
		/// Overwrites the file, writing keys in Hashtable order, so the original line order and
		/// comments are not kept.
		/// </summary>
		public void save(string f){
			try{
				StreamWriter st = new StreamWriter ( f , false , Encoding.GetEncoding("Shift_JIS") ) ;
				foreach (string key in this.Keys) {
				                st.WriteLine (key + "=" + this [key]);
				}
				st.Close ();
			}catch(Exception e){
				throw new Error ( e ) ;
			}
		}

		public string getValue(string key){
			// A missing key gives null, which null2none turns into a string, so callers get no
			// null from here.
			return Common.null2none((string)this[key]);
		}

		public void setValue(string key ,string val){
			this[key] = val;

		}



	}

}
