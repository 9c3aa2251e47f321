/*
 * Loads every file in one directory into a StringDictionary when constructed. The key is the file
 * name and the value is the file's text read as code page 932. Changes made on disk later are not
 * seen. StringDictionary lowercases keys. Any read failure becomes an Error, which shows a message
 * and requests exit.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using System.Text;

namespace evnonix
{

	/// <summary>
	/// txt ファイルのみ対応です
	/// </summary>
	public class TaskTable : System.Collections.Specialized.StringDictionary
	{

		string task_dir ;

		public TaskTable( string d ){
			task_dir =  d;
			getFileList( task_dir ) ;
		}
		
		//	タスクテーブルに型通り
		private void getFileList(string d){
			try{
				DirectoryInfo dir = new DirectoryInfo( d );
				foreach ( FileInfo fi in dir.GetFiles("*.*") ) {
					readTask(fi.Name);
                }
			}catch(Exception e){
				throw new Error(e);
			}		
		}	

		//	ファイルをキー名に読む
		private void readTask(string filename){
			try{
				StreamReader sr = new StreamReader( (task_dir + filename) ,Encoding.GetEncoding(932)) ;
				string linestr;
				string tmp = "";
				while ( (linestr = sr.ReadLine ()) != null ) { //　タブも読んじゃう
					// Every line, the last included, is followed by NewLine, so loaded text ends
					// with a line break.
					tmp = tmp + linestr + Environment.NewLine;
				}
				sr.Close ();
				this.Add ( filename , tmp );
			}catch ( Exception e ) {
				throw new Error ( e );
			}
		}

	}

}
