/*
 * Plain holder for one piece of loaded hex data: an offset, the data text and a size.
 */
namespace PELRETO
{
    public class HexLoadData
    {
        private int _Offset;
        private string _Data;
        private int _Size;

        public int Offset
        {
            get { return this._Offset; }
            set { this._Offset = value; }
        }

        public string Data
        {
            get { return this._Data; }
            set { this._Data = value; }
        }

        public int Size
        {
            get { return this._Size; }
            set { this._Size = value; }
        }

        /// <summary>
        /// Data starts as an empty string rather than null; Size keeps the int default of 0.
        /// </summary>
        public HexLoadData()
        {
            _Offset = 0;
            _Data = "";
        }
    }
}
