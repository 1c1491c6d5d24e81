/*
 * Keeps an integer of flag bits that callers set, clear and test by mask, and shows its low 16
 * bits as a bool array.
 */
namespace PELRETO
{
	public class StateMgr
	{
		private int _state;

		public int IntData
		{
			get
			{
				return _state;
			}
			set
			{
				this._state = value;
			}
		}

		public bool[] BitData
		{
			get
			{
				// Bits above 15 are left out, so state 5 yields true only at indexes 0 and 2.
				bool[] ret = new bool[16];
				int work = 0;
				int n = 0;

				for (n = 0; n < 16; n++)
				{
					work = 1 << n;
					if ((this._state & work) != 0)
					{
						ret[n] = true;
					}
				}

				return ret;
			}
		}

		public StateMgr()
		{
			this._state = 0;
		}

		public void BitON(int onState)
		{
			this._state |= onState;
		}

		public void BitOFF(int offState)
		{
			this._state &= ~(offState);
		}

		public bool BitONCheck(int chkState)
		{
			// True if any bit of the mask is set, so a zero mask gives false.
			if ((this._state & chkState) == 0)
			{
				return false;
			}

			return true;
		}

		public bool BitOFFCheck(int chkState)
		{
			// True only when every bit of the mask is clear, so a zero mask gives true.
			if ((this._state & chkState) != 0)
			{
				return false;
			}

			return true;
		}
	}
}
