/*
 * Holds the settings for one value edited on a numeric keypad (title, unit, current and new value,
 * lower and upper limit, decimal places, hex flag, display mode and two integer tags) and turns
 * values into text and back. A composite-format string built from the decimal-place count drives
 * every text conversion, so it is rebuilt in the constructor and each time DecimalPoint is set.
 * CheckRange validates typed text against the limits and the allowed number of decimals. An
 * event-args class carries an OK flag and one of these objects, and an enum names the display
 * modes.
 */
using System;
using System.Windows.Forms;
using TenKeyLibrary.Properties;

namespace TenKeyLibrary.TenKey
{

    /// <summary>
    /// 数値入力用テンキーコントロールで使用する情報を持つクラス
    /// </summary>
    public class TenKeyDataInfor
    {
        /// <summary>小数点を表示する桁数</summary>
        private Byte  decimalPoint  = 0;

        /// <summary>項目の名前</summary>
        private string  title;

        /// <summary>現在値</summary>
        private double  nowValue    = 0;

        /// <summary>最低値</summary>
        private double  lowValue    = 0;
        
        /// <summary>最大値</summary>
        private double  highValue   = 0;

        /// <summary>単位</summary>
        private string  unit;

        /// <summary>16進数/10進数の表示を切り換えるフラグ</summary>
        private bool    hexType     = false;

        /// <summary>表示モード</summary>
        private EDispMode   dispMode    = EDispMode.TIME;

        /// <summary>文字の整形に用いるformat</summary>
        private string  stringFormat  = "";

        /// <summary>新しい値</summary>
        private double  newvalue      = 0;

        /// <summary>タグ１</summary>
        private Int32   tag1    = 0;

        /// <summary>タグ２</summary>
        private Int32   tag2    = 0;



        /// <summary>項目の名前</summary>
        public string Title
        {
            get{return title;}
            set{title = value;}
        }

        /// <summary>現在値</summary>
        public double CurrentValue
        {
            get{return nowValue;}
            set{nowValue = value;}
        }

        /// <summary>最低値</summary>
        public double LowLimit
        {
            get{return lowValue;}
            set{lowValue = value;}
        }
        
        /// <summary>最大値</summary>
        public double HighLimit
        {
            get{return highValue;}
            set{highValue = value;}
        }

        /// <summary>単位</summary>
        public string Unit
        {
            get{return unit;}
            set{unit = value;}
        }

        /// <summary>16進数/10進数の表示を切り換えるフラグ</summary>
        public bool HexTypeFlg
        {
            get{return hexType;}
            set{hexType = value;}
        }

        /// <summary>表示モード</summary>
        public EDispMode DispMode
        {
            get{return dispMode;}
            set{dispMode = value;}
        }

        /// <summary>小数点を表示する桁数</summary>
        public byte DecimalPoint
        {
            get
            {
                return decimalPoint;
            }
            set
            {
                decimalPoint = value;
                // Setting DecimalPoint replaces any StringFormat assigned earlier, so a custom
                // format must be set after the decimal count.
                StringFormat = MakeFormat();
            }
        }

        /// <summary>文字の整形に用いるformat</summary>
        public string StringFormat
        {
            get{return stringFormat;}
            set{stringFormat = value;}
        }

        /// <summary>新しい値</summary>
        public double NewValue
        {
            get{return newvalue;}
            set{newvalue = value;}
        }

        /// <summary>タグ１</summary>
        public Int32 Tag1
        {
            get{return tag1;}
            set{tag1 = value;}
        }

        /// <summary>タグ２</summary>
        public Int32 Tag2
        {
            get{return tag2;}
            set{tag2 = value;}
        }


        /// <summary>コンストラクタ</summary>
        public TenKeyDataInfor ()
        {
            // DecimalPoint starts at 0, so the initial format is "{0:0}" and values show as whole
            // numbers.
            StringFormat = MakeFormat();
        }


        /// <summary>現在地を文字列で取得</summary>
        public string CurrentValueAsString()
        {
            if (HexTypeFlg)
            {
                // ToHex returns a string, and a string argument ignores the numeric format
                // specifier, so the hex text is returned unchanged, e.g. 255 gives "00FF".
                return String.Format(StringFormat, ToHex((UInt32)CurrentValue));
            }
            else
            {
                return String.Format(StringFormat, CurrentValue);
            }
        }

        /// <summary>最低値を文字列で取得</summary>
        public string LowLimitAsString()
        {
            if (HexTypeFlg)
            {
                return String.Format(StringFormat, ToHex((UInt32)LowLimit));
            }
            else
            {
                return String.Format(StringFormat, LowLimit);
            }
        }

        /// <summary>最大値を文字列で取得</summary>
        public string HighLimitAsString()
        {
            if (HexTypeFlg)
            {
                return String.Format(StringFormat, ToHex((UInt32)HighLimit));
            }
            else
            {
                return String.Format(StringFormat, HighLimit);
            }
        }

        /// <summary>設定可能な範囲の取得</summary>
        public string GetRange()
        {
            // Produces text such as "0 <label> 100", with the resource label between the two
            // formatted limits.
            return LowLimitAsString() + " " + Resources.tenKeyLabeTo + " " + HighLimitAsString();
        }

        /// <summary>渡された値を文字に変換</summary>
        public string MakeText(double Value)
        {
            // Unlike the AsString methods, this always formats as decimal, whatever HexTypeFlg
            // says.
            return (string.Format(StringFormat, Value));
        }

        /// <summary>渡された値を文字に変換</summary>
        public double MakeValue(string Value)
        {
            double ret_value;

            // Parsing uses the current culture, and text that fails to parse yields 0, which
            // cannot be told apart from a real zero entry.
            if (double.TryParse(Value, out ret_value))
            {
                return ret_value;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>16進数変換用関数</summary>
        public string ToHex(uint nValue ,int mojiLen = 4)
        {
            // Eight zeros are prefixed before taking the rightmost mojiLen characters, so short
            // values are zero-padded, e.g. 10 gives "0000000a", then "000a", then "000A". Only the
            // lowest mojiLen digits are kept.
            return Right("00000000" + Convert.ToString(nValue, 16), mojiLen).ToUpper();
        }

        /// <summary>文字列の右側の文字列設定の長さ分だけ抜き取って返す関数</summary>
        public static string Right(string szValue, int nLength)
        {
            // A null string or a negative length yields an empty string rather than an exception.
            if ((szValue == null) || (nLength < 0))
            {
                return string.Empty;
            }
            else if (szValue.Length <= nLength)
            {
                // A string no longer than nLength comes back whole, so Right("ab", 4) is "ab".
                return szValue;
            }
            else
            {
                return szValue.Substring(szValue.Length - nLength, nLength);
            }
        }

        /// <summary>指定した値が範囲にあるか確認</summary>
        /// <param name="Value">範囲を確認する値を示す文字列</param>
        public bool CheckRange(string Value)
        {
            int  intValue = 0;
            double  dblValue = 0;
            
            // Value must not be null, because Trim is called on it before any check.
            Value = Value.Trim();

            if (Value == "")
            {
                intValue = 0;
            }
            else if (HexTypeFlg)
            {
                // Empty text counts as 0. Text that is not hexadecimal makes Convert throw
                // instead of returning false.
                intValue = Convert.ToInt32 (Value, 16);
            }

            // Without HexTypeFlg the text is decimal and may hold a fractional point.
            dblValue = (HexTypeFlg || Value == "") ? intValue : Double.Parse(Value);
            // Both limits are inclusive: a value equal to LowLimit or HighLimit passes. Non-hex
            // text that is not a number makes Double.Parse throw before this point.
            if (dblValue < LowLimit)
            {
                return false;
            }
            else if (dblValue > HighLimit)
            {
                return false;
            }
            
            
            // The position of the point becomes the count of digits after it. For "12.345",
            // IndexOf gives 2, the increment gives 3, and 6 - 3 leaves 3 decimals.
            int  point = Value.IndexOf(".");
            if (point >= 0)
            {
                point++;
            }
            // With no point, IndexOf leaves -1, which never exceeds DecimalPoint, so integers
            // always pass this test. "12." counts as 0 decimals.
            if (point > 0)
            {
                point = Value.Length - point;
            }

            // With DecimalPoint 2, "1.234" (3 decimals) is rejected even when it lies inside the
            // limits.
            if (point > DecimalPoint)
            {
                return false;
            }

            return true;
        }
    
        /// <summary>文字の整形に用いるformat作成処理</summary>
        public string MakeFormat()
        {
            string  str = "{0:0";

            // With DecimalPoint 3 the result is "{0:0.000}", which pads or rounds to exactly three
            // decimals; with 0 it stays "{0:0}".
            if (DecimalPoint > 0)
            {
                str =  str + ".";
                for (int i = 0; i < DecimalPoint; i++)
                {
                    str += "0";
                }
            }

            str += "}";

            return str;
        }
    }

    
    /// <summary>値が変更されたときに送られるイベント</summary>
    public class SettingChangeEventArgs : EventArgs
    {
        /// <summary>OKボタンが押されたかどうか</summary>
        public bool ResultOk;

        /// <summary>設定された値</summary>
        public TenKeyDataInfor dataInfor;

        /// <summary>コンストラクタ</summary>
        public SettingChangeEventArgs()
        {
            return;
        }
    }

    /// <summary>時間パラメータの表示モード</summary>
    public enum EDispMode
    {
        TIME       = 0,
        VALUE      = 1,
        /// <summary>
        /// DEC is an alias with the same value as VALUE, so the two compare equal and a switch
        /// cannot list both.
        /// </summary>
        DEC        = VALUE,
    }

}
