/*
 * Groups the settings for one command number: set and unit bits, a signed minimum, an unsigned
 * maximum and a signed default, all copied in as given.
 */
using System.Windows.Forms;

namespace PELRETO
{
    public class ItemCommonInfo
    {
        public ushort nCom;
        public int SetBit;
        public int UnitBit;
        public ushort MaxValue;
        public short MinValue;
        public short Def;
        public ItemCommonInfo(ushort sznCom, int szSetBit, int szUnitBit, short fMin, ushort fMax, short sDef)
        {
            this.nCom = sznCom;
            this.SetBit = szSetBit;
            this.UnitBit = szUnitBit;
            this.MinValue = fMin;
            this.MaxValue = fMax;
            this.Def = sDef;
        }
    }
}
