/*
 * Computes a 16-bit CRC over the first len bytes using polynomial 0x1021 and an initial value of
 * zero, most significant bit first, with no final XOR.
 */
namespace STM32Communications.SMP;


public static class CRC16
{
    public static ushort Compute(byte[] data, int len)
    {
        ushort crc = 0x0000;
        for (int i = 0; i < len; i++)
        {
            crc ^= (ushort)(data[i] << 8);
            for (int j = 0; j < 8; j++)
            {
                if ((crc & 0x8000) != 0)
                    crc = (ushort)((crc << 1) ^ 0x1021);
                else
                    crc <<= 1;
            }
        }
        return crc;
    }
}
