/*
 * Holds the program's shared constants as public static fields: file and folder paths built from
 * the executable's folder, skin and common image paths, date format strings, weekday labels,
 * settings key names, key code numbers and a small struct. The path fields are concatenated when
 * the type initializes, in declaration order, so each derived path takes whatever its base field
 * held at that moment. The fields are static but neither const nor readonly, so any code can
 * reassign them. Reassigning a base such as START_DIR later does not rebuild the paths already
 * derived from it.
 */
using System.Windows.Forms;

namespace evnonix
{
    public sealed class Difinition
    {
        /// <summary>
        /// Every field is static, so an instance carries no state; the public constructor only lets
        /// callers create one.
        /// </summary>
        public  Difinition(){}

        /// <summary>
        /// Application.StartupPath gives the executable's folder without a trailing separator,
        /// which is why each path below starts its suffix with "/"; Windows file APIs accept the
        /// forward slashes mixed with the backslashes StartupPath contains.
        /// </summary>
        public static string START_DIR = Application.StartupPath;

        /// <summary>
        /// 各種設定ファイル・ソフトのパス
        /// --------------------------------------------
        /// </summary>
        public static string SETFILE      = START_DIR + "/prinelor.properties";
        /// <summary>
        /// Directory paths end in a slash so callers can append a bare file name directly.
        /// </summary>
        public static string TASK_DIR     = START_DIR + "/task/";
        public static string HOLIDAY_DIR  = START_DIR + "/holiday/";
        public static string HOLIDAY_SUBFILE = "define";

        public static string SKIN_DIR     = START_DIR + "/skin/";
        public static string SKIN_TMP     = START_DIR  + "/sktmp/";
        public static string IMG_COM      = START_DIR  + "/img/common/";
        public static string IMG_DIR      = START_DIR + "/img/";

        public static string MEMO_DIR     = START_DIR  + "/memo/";
        /// <summary>
        /// This works only because MEMO_DIR is declared above it: static initializers run in text
        /// order, and a field read before its own initializer has run is still null, which string
        /// concatenation treats as empty, so the result would be just "memo", relative to the
        /// current directory.
        /// </summary>
        public static string MEMOFILE     = MEMO_DIR  + "memo";
        public static string FREEMEMO_STRING = "フリーメモ";

        /// <summary>
        /// Unlike the paths above, these two are bare file names with no START_DIR prefix, so they
        /// resolve against the process's current directory at the time of use, which can differ
        /// from the executable's folder; TimerTable reads and writes both this way.
        /// </summary>
        public static string TIMER_FLGFILE    = "timer.f";
        public static string TIMER_MEMOFILE   = "timer.m";

        public static string HELPFILE     = START_DIR + "/help/EVNONIX.HLP";

        /// <summary>
        /// 曜日の表示名
        /// </summary>
        public static string[] WEEKNAME = {"日", "月", "火", "水", "木", "金", "土"};

        /// <summary>
        /// 日付の書式（yyyyMMdd）
        /// --------------------------------------------
        /// </summary>
        public static string YYYYMMDD = "yyyyMMdd";
        /// <summary>
        /// These are .NET custom date format strings: yyyy is the four-digit year, MM the
        /// zero-padded month (lowercase mm would mean minutes) and dd the zero-padded day; the
        /// padding keeps yyyyMMdd and yyyyMM results a fixed width, so they sort in date order as
        /// plain text.
        /// </summary>
        public static string YYYYMM   = "yyyyMM"; 
        public static string YYYY     = "yyyy"; 
        public static string MM       = "MM"; 
        public static string DD       = "dd"; 

        /// <summary>
        /// 各種画面パーツ定義
        /// --------------------------------------------
        /// </summary>
        public static string IMG_FORMBACK    = SKIN_DIR + "0000.bmp";

        /// <summary>
        /// Each button has an a and a b bitmap sharing one four-digit number, and the same number
        /// names its folder under img/ in the SKIN_* paths further down; for example 0005 gives
        /// skin/0005a.bmp, skin/0005b.bmp and img/0005/.
        /// </summary>
        public static string IMG_BTN_PY_A     = SKIN_DIR + "0001a.bmp";
        public static string IMG_BTN_PY_B     = SKIN_DIR + "0001b.bmp";
        public static string IMG_BTN_PM_A     = SKIN_DIR + "0002a.bmp";
        public static string IMG_BTN_PM_B     = SKIN_DIR + "0002b.bmp";
        public static string IMG_BTN_NM_A     = SKIN_DIR + "0003a.bmp";
        public static string IMG_BTN_NM_B     = SKIN_DIR + "0003b.bmp";
        public static string IMG_BTN_NY_A     = SKIN_DIR + "0004a.bmp";
        public static string IMG_BTN_NY_B     = SKIN_DIR + "0004b.bmp";
        public static string IMG_BTN_MEMO_A   = SKIN_DIR + "0005a.bmp";
        public static string IMG_BTN_MEMO_B   = SKIN_DIR + "0005b.bmp";
        public static string IMG_BTN_LIST_A   = SKIN_DIR + "0006a.bmp";
        public static string IMG_BTN_LIST_B   = SKIN_DIR + "0006b.bmp";
        public static string IMG_BTN_TIMER_A  = SKIN_DIR + "0007a.bmp";
        public static string IMG_BTN_TIMER_B  = SKIN_DIR + "0007b.bmp";
        public static string IMG_BTN_SET_A    = SKIN_DIR + "0008a.bmp";
        public static string IMG_BTN_SET_B    = SKIN_DIR + "0008b.bmp";
        public static string IMG_BTN_QUIT_A   = SKIN_DIR + "0009a.bmp";
        public static string IMG_BTN_QUIT_B   = SKIN_DIR + "0009b.bmp";
        /// <summary>
        /// The three label images have only an a bitmap, numbered 0010 to 0012, which continues the
        /// button sequence.
        /// </summary>
        public static string IMG_LBL_TODAY    = SKIN_DIR + "0010a.bmp";
        public static string IMG_LBL_TASK     = SKIN_DIR + "0011a.bmp";
        public static string IMG_LBL_HOLIDAY  = SKIN_DIR + "0012a.bmp";

        /// <summary>
        /// Common images live under img/common and do not change with the skin.
        /// </summary>
        public static string IMG_PIC_KADO0    = IMG_COM + "k1.bmp";
        /// <summary>
        /// The field suffixes start at 0 but the file names start at 1, so IMG_PIC_KADO0 is k1.bmp
        /// and IMG_PIC_KADO3 is k4.bmp.
        /// </summary>
        public static string IMG_PIC_KADO1    = IMG_COM + "k2.bmp";
        public static string IMG_PIC_KADO2    = IMG_COM + "k3.bmp";
        public static string IMG_PIC_KADO3    = IMG_COM + "k4.bmp";
        public static string IMG_PIC_STREATCH = IMG_COM + "SR.bmp";
        public static string IMG_PIC_SAVE     = IMG_COM + "sv.bmp";
        public static string IMG_PIC_CANCEL   = IMG_COM + "cl.bmp";
        public static string IMG_PIC_DELTA_L  = IMG_COM + "d1.bmp";
        public static string IMG_PIC_DELTA_R  = IMG_COM + "d2.bmp";
        public static string IMG_PIC_MARU     = IMG_COM + "mr.bmp";
        public static string IMG_PIC_TRCBAR1  = IMG_COM + "t1.bmp";
        public static string IMG_PIC_TRCBAR2  = IMG_COM + "t2.bmp";
        public static string IMG_PIC_TRCBAR_ST= IMG_COM + "ts.bmp";
        public static string IMG_PIC_TRCBAR_ED= IMG_COM + "te.bmp";
        public static string IMG_PIC_UPPER_ARW= IMG_COM + "ua.bmp";
        public static string IMG_PIC_LOWER_ARW= IMG_COM + "da.bmp";
        public static string IMG_PIC_ALT_START= IMG_COM + "st.bmp";
        public static string IMG_PIC_ALT_STOP = IMG_COM + "sp.bmp";
        public static string IMG_PIC_TOPMOST_A = IMG_COM + "p1.bmp";
        public static string IMG_PIC_TOPMOST_B = IMG_COM + "p2.bmp";
        public static string IMG_PIC_ONETOUCH_A = IMG_COM + "o1.bmp";
        public static string IMG_PIC_ONETOUCH_B = IMG_COM + "o2.bmp";

        public static string IMG_CUR_PEN      = IMG_COM + "pe.ico";
        public static string IMG_CUR_TARGET   = IMG_COM + "kk.ico";

        /// <summary>
        /// These are folders, ending in a slash, under img/ rather than under skin/; they reuse the
        /// numbers 0001 to 0012 of the skin bitmaps above.
        /// </summary>
        public static string SKIN_PY          = IMG_DIR + "0001/";
        public static string SKIN_PM          = IMG_DIR + "0002/";
        public static string SKIN_NM          = IMG_DIR + "0003/";
        public static string SKIN_NY          = IMG_DIR + "0004/";
        public static string SKIN_MEMO        = IMG_DIR + "0005/";
        public static string SKIN_LIST        = IMG_DIR + "0006/";
        public static string SKIN_TIMER       = IMG_DIR + "0007/";
        public static string SKIN_SET         = IMG_DIR + "0008/";
        public static string SKIN_QUIT        = IMG_DIR + "0009/";
        public static string SKIN_TODAY       = IMG_DIR + "0010/";
        public static string SKIN_TASK        = IMG_DIR + "0011/";
        public static string SKIN_HOLI        = IMG_DIR + "0012/";

        /// <summary>
        /// 完全透過色のキー定義
        /// </summary>
        public static string TRANSPARENT_COLOR = "TRANSPARENT_COLOR";

        /// <summary>
        /// 画面位置のキー定義
        /// </summary>
        public static string FORM_POSITION     = "FORM_POSITION";

        /// <summary>
        /// 基本表示色の定義
        /// </summary>
        public static string BASE_COLOR        = "BASE_COLOR";

        /// <summary>
        /// 文字色の定義
        /// </summary>
        public static string FONT_COLOR        = "FONT_COLOR";

        /// <summary>
        /// 日曜日の定義
        /// </summary>
        public static string SUNDAY            = "SUNDAY";

        /// <summary>
        /// 土曜日の定義
        /// </summary>
        public static string SATURDAY          = "SATURDAY";

        /// <summary>
        /// 画面サイズのキー定義
        /// </summary>
        public static string FORM_SIZE         = "FORM_SIZE";

        /// <summary>
        /// 画面の透明度のキー定義
        /// </summary>
        public static string FORM_OPACITY      = "FORM_OPACITY";

        /// <summary>
        /// 予定部分の表示色のキー定義
        /// </summary>
        public static string TASK_COLOR        = "TASK_COLOR";

        /// <summary>
        /// 基本サイズのキー定義
        /// </summary>
        public static string BASIC_SIZE        = "BASIC_SIZE";

        /// <summary>
        /// 基本フォントのキー定義
        /// </summary>
        public static string BASIC_FONT        = "BASIC_FONT";

        /// <summary>
        /// ボックス色のキー定義
        /// </summary>
        public static string BOX_COLOR        = "BOX_COLOR";

        /// <summary>
        /// 透過度差分のキー定義
        /// </summary>
        public static string OPACTY_GAP        = "OPACTY_GAP";

        /// <summary>
        /// 当日部分の表示色のキー定義
        /// </summary>
        public static string TODAY_COLOR        = "TODAY_COLOR";

        /// <summary>
        /// 日曜日・祝日部分の表示色のキー定義
        /// </summary>
        public static string HOLIDAY_COLOR     = "HOLIDAY_COLOR";

        /// <summary>
        /// タイマー最前面表示フラグ
        /// </summary>
        public static string TOPMOST     = "TOPMOST";

        /// <summary>
        /// タイマー時間
        /// </summary>
        public static string TIMER_START     = "TIMER_START";
        /// <summary>
        /// TimerTable.setTimer writes TIMER_START and TIMER_TIME as key=value lines in
        /// TIMER_FLGFILE, and its constructor reads them back under the same text, so these values
        /// must not contain '='. TIMER_MESSAGE is not among the keys written: setTimer stores the
        /// message in TIMER_MEMOFILE with no key.
        /// </summary>
        public static string TIMER_TIME      = "TIMER_TIME";
        public static string TIMER_MESSAGE   = "TIMER_MESSAGE";

        /// <summary>
        /// The letter values equal both the uppercase ASCII codes and the System.Windows.Forms.Keys
        /// values, for example 'A' and Keys.A are 65. They are plain ints, so comparing them with a
        /// Keys value needs a cast.
        /// </summary>
        public static int KEY_A               = 65;
        public static int KEY_T               = 84;
        public static int KEY_E               = 69;
        public static int KEY_D               = 68;
        public static int KEY_K               = 75;
        public static int KEY_M               = 77;
        public static int KEY_N               = 78;
        public static int KEY_B               = 66;
        public static int KEY_S               = 83;
        public static int KEY_U               = 85;
        public static int KEY_Q               = 81;
        public static int KEY_P               = 80;
        public static int KEY_ATM             = 192;
        /// <summary>
        /// 107 and 109 are Keys.Add and Keys.Subtract, the numeric keypad plus and minus, not the
        /// main-row keys.
        /// </summary>
        public static int KEY_PLUS            = 107;
        public static int KEY_MINUS           = 109;

        public static int DRAFT               = 10; // 案

        //////////////////////////////////////////////////////////
        //
        // 構造体定義
        //
        //////////////////////////////////////////////////////////

        public struct OpenNow
        {
            /// <summary>
            /// OpenNow is a struct, so it is copied on assignment and when passed, and changing a
            /// field on a copy leaves the original unchanged; a default instance has all three
            /// strings null.
            /// </summary>
            public string Y;
            public string M;
            public string D;
        }
    }
}
