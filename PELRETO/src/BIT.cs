/*
 * Named 16-bit single-bit masks: each constant Bn equals 2 to the power n, so B0 is 1, B4 is 16
 * and B15 is 32768, the highest bit a ushort can hold.
 */
using System;

namespace PELRETO
{
    public class BIT          // Bit定義
    {
        // 16bit Decimal
        public const ushort B0 = 1;
        public const ushort B1 = 2;
        public const ushort B2 = 4;
        public const ushort B3 = 8;
        public const ushort B4 = 16;
        public const ushort B5 = 32;
        public const ushort B6 = 64;
        public const ushort B7 = 128;
        public const ushort B8 = 256;
        public const ushort B9 = 512;
        public const ushort B10 = 1024;
        public const ushort B11 = 2048;
        public const ushort B12 = 4096;
        public const ushort B13 = 8192;
        public const ushort B14 = 16384;
        public const ushort B15 = 32768;
    }
}
