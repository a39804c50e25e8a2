/*
 * Computes a 16-bit CRC of a string from a start index: the register starts at 0xFFFF, each
 * character's low byte is XORed into its high byte, and eight shift steps follow. Communicator
 * uses it to sign outgoing commands and to check incoming lines.
 */
using System;

namespace ComCommunicator
{
    public class CheckSumCalculator
    {
        /// <summary>
        /// Полином 0x1021
        /// Начальное  значение 0xFFFF
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static UInt16 GetCRC16(string message, UInt16 start_pos)
        {
            lock (new object())
            {
                UInt16 checksum = 0xFFFF;

                for (UInt16 i = start_pos; i < message.Length; ++i)
                {
                    checksum ^= (UInt16)(message[i] << 8);
                    for (Int32 j = 0; j < 8; j++)
                    {
                        // When the top bit is set, the shift drops it and 4129 (0x1021) is XORed
                        // in.
                        if ((checksum & 32768) > 0)
                        {
                            checksum = (UInt16)((checksum << 1) ^ 4129);
                        }
                        else
                        {
                            checksum <<= 1;
                        }
                    }
                }
                return checksum;
            }
        }
    }
}
