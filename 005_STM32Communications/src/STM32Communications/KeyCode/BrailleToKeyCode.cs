/*
 * Maps six-dot braille key chords to HID key codes and moves such 256-entry tables to and from a
 * compact protobuf byte stream. Each chord is an OR of per-dot masks, and that byte indexes
 * brlToQwerty for plain keys or fnBrlToQwerty for the function layer. SerializeProtobufMap writes
 * a table into an STMBraille2Qwerty map in chunks, keeping its place in a ref index so that a
 * later call resumes where the last one stopped. ParseProtobufMap reads such a stream back into a
 * table, and both sides share the marker scheme also used by AddExtendedBytes.
 */
using System;
using Google.Protobuf;
using STM32Communications.Constants;

namespace STM32Communications.KeyCode
{
    public class BrailleToKeyCode
    {
        /// <summary>
        /// Each dot mask comes from its HID braille usage and is cast to byte, so ORed chords stay
        /// within 0 to 255 and can index the tables directly.
        /// </summary>
        public static readonly byte D1Mask = (byte)HidBrailleConstants.KeyCodeToKeyMask(HidPageUsageBrailleConstants.BRAILLE_KEYBOARD_DOT_1);
        public static readonly byte D2Mask = (byte)HidBrailleConstants.KeyCodeToKeyMask(HidPageUsageBrailleConstants.BRAILLE_KEYBOARD_DOT_2);
        public static readonly byte D3Mask = (byte)HidBrailleConstants.KeyCodeToKeyMask(HidPageUsageBrailleConstants.BRAILLE_KEYBOARD_DOT_3);
        public static readonly byte D4Mask = (byte)HidBrailleConstants.KeyCodeToKeyMask(HidPageUsageBrailleConstants.BRAILLE_KEYBOARD_DOT_4);
        public static readonly byte D5Mask = (byte)HidBrailleConstants.KeyCodeToKeyMask(HidPageUsageBrailleConstants.BRAILLE_KEYBOARD_DOT_5);
        public static readonly byte D6Mask = (byte)HidBrailleConstants.KeyCodeToKeyMask(HidPageUsageBrailleConstants.BRAILLE_KEYBOARD_DOT_6);

        /// <summary>
        /// Chord values are named by their dots; for example, D145 is dots 1, 4 and 5 together.
        /// They are instance fields but depend only on the static masks, so every instance holds
        /// the same values. D0 is the empty chord.
        /// </summary>
        public readonly byte D1234 = (byte)(D1Mask | D2Mask | D3Mask | D4Mask);
        public readonly byte D12346 = (byte)(D1Mask | D2Mask | D3Mask | D4Mask | D6Mask);
        public readonly byte D12345 = (byte)(D1Mask | D2Mask | D3Mask | D4Mask | D5Mask);
        public readonly byte D123456 = (byte)(D1Mask | D2Mask | D3Mask | D4Mask | D5Mask | D6Mask);
        public readonly byte D123 = (byte)(D1Mask | D2Mask | D3Mask);
        public readonly byte D1236 = (byte)(D1Mask | D2Mask | D3Mask | D6Mask);
        public readonly byte D1235 = (byte)(D1Mask | D2Mask | D3Mask | D5Mask);
        public readonly byte D12356 = (byte)(D1Mask | D2Mask | D3Mask | D5Mask | D6Mask);
        public readonly byte D124 = (byte)(D1Mask | D2Mask | D4Mask);
        public readonly byte D1246 = (byte)(D1Mask | D2Mask | D4Mask | D6Mask);
        public readonly byte D1245 = (byte)(D1Mask | D2Mask | D4Mask | D5Mask);
        public readonly byte D12456 = (byte)(D1Mask | D2Mask | D4Mask | D5Mask | D6Mask);
        public readonly byte D12 = (byte)(D1Mask | D2Mask);
        public readonly byte D126 = (byte)(D1Mask | D2Mask | D6Mask);
        public readonly byte D125 = (byte)(D1Mask | D2Mask | D5Mask);
        public readonly byte D1256 = (byte)(D1Mask | D2Mask | D5Mask | D6Mask);
        public readonly byte D134 = (byte)(D1Mask | D3Mask | D4Mask);
        public readonly byte D1346 = (byte)(D1Mask | D3Mask | D4Mask | D6Mask);
        public readonly byte D1345 = (byte)(D1Mask | D3Mask | D4Mask | D5Mask);
        public readonly byte D13456 = (byte)(D1Mask | D3Mask | D4Mask | D5Mask | D6Mask);
        public readonly byte D13 = (byte)(D1Mask | D3Mask);
        public readonly byte D136 = (byte)(D1Mask | D3Mask | D6Mask);
        public readonly byte D135 = (byte)(D1Mask | D3Mask | D5Mask);
        public readonly byte D1356 = (byte)(D1Mask | D3Mask | D5Mask | D6Mask);
        public readonly byte D14 = (byte)(D1Mask | D4Mask);
        public readonly byte D146 = (byte)(D1Mask | D4Mask | D6Mask);
        public readonly byte D145 = (byte)(D1Mask | D4Mask | D5Mask);
        public readonly byte D1456 = (byte)(D1Mask | D4Mask | D5Mask | D6Mask);
        public readonly byte D1 = D1Mask;
        public readonly byte D16 = (byte)(D1Mask | D6Mask);
        public readonly byte D15 = (byte)(D1Mask | D5Mask);
        public readonly byte D156 = (byte)(D1Mask | D5Mask | D6Mask);
        public readonly byte D234 = (byte)(D2Mask | D3Mask | D4Mask);
        public readonly byte D2346 = (byte)(D2Mask | D3Mask | D4Mask | D6Mask);
        public readonly byte D2345 = (byte)(D2Mask | D3Mask | D4Mask | D5Mask);
        public readonly byte D23456 = (byte)(D2Mask | D3Mask | D4Mask | D5Mask | D6Mask);
        public readonly byte D23 = (byte)(D2Mask | D3Mask);
        public readonly byte D236 = (byte)(D2Mask | D3Mask | D6Mask);
        public readonly byte D235 = (byte)(D2Mask | D3Mask | D5Mask);
        public readonly byte D2356 = (byte)(D2Mask | D3Mask | D5Mask | D6Mask);
        public readonly byte D24 = (byte)(D2Mask | D4Mask);
        public readonly byte D246 = (byte)(D2Mask | D4Mask | D6Mask);
        public readonly byte D245 = (byte)(D2Mask | D4Mask | D5Mask);
        public readonly byte D2456 = (byte)(D2Mask | D4Mask | D5Mask | D6Mask);
        public readonly byte D2 = D2Mask;
        public readonly byte D26 = (byte)(D2Mask | D6Mask);
        public readonly byte D25 = (byte)(D2Mask | D5Mask);
        public readonly byte D256 = (byte)(D2Mask | D5Mask | D6Mask);
        public readonly byte D34 = (byte)(D3Mask | D4Mask);
        public readonly byte D346 = (byte)(D3Mask | D4Mask | D6Mask);
        public readonly byte D345 = (byte)(D3Mask | D4Mask | D5Mask);
        public readonly byte D3456 = (byte)(D3Mask | D4Mask | D5Mask | D6Mask);
        public readonly byte D3 = D3Mask;
        public readonly byte D36 = (byte)(D3Mask | D6Mask);
        public readonly byte D35 = (byte)(D3Mask | D5Mask);
        public readonly byte D356 = (byte)(D3Mask | D5Mask | D6Mask);
        public readonly byte D4 = D4Mask;
        public readonly byte D46 = (byte)(D4Mask | D6Mask);
        public readonly byte D45 = (byte)(D4Mask | D5Mask);
        public readonly byte D456 = (byte)(D4Mask | D5Mask | D6Mask);
        public readonly byte D6 = D6Mask;
        public readonly byte D5 = D5Mask;
        public readonly byte D56 = (byte)(D5Mask | D6Mask);
        public readonly byte D0 = 0;

        public const ushort BrlToQwertyMapSize = 256;
        /// <summary>
        /// Both tables are indexed by chord byte and hold 0 where no key is assigned; the
        /// constructor fills only the chords it names.
        /// </summary>
        public byte[] brlToQwerty = new byte[BrlToQwertyMapSize];
        public byte[] fnBrlToQwerty = new byte[BrlToQwertyMapSize];

        /// <summary>
        /// The plain table gives letters a to z by their braille cells and dots 4 6 for Tab. The
        /// function table reuses the cells of a to l for F1 to F12. It also moves the cells of a to
        /// j down one dot (1 to 2, 2 to 3, 4 to 5, 5 to 6) for digits 1 to 0, and uses dots 2 3 4 5
        /// for Tab.
        /// </summary>
        public BrailleToKeyCode()
        {
            brlToQwerty[D1] = HidKeyCode.HID_KEY_A;
            brlToQwerty[D12] = HidKeyCode.HID_KEY_B;
            brlToQwerty[D14] = HidKeyCode.HID_KEY_C;
            brlToQwerty[D145] = HidKeyCode.HID_KEY_D;
            brlToQwerty[D15] = HidKeyCode.HID_KEY_E;
            brlToQwerty[D124] = HidKeyCode.HID_KEY_F;
            brlToQwerty[D1245] = HidKeyCode.HID_KEY_G;
            brlToQwerty[D125] = HidKeyCode.HID_KEY_H;
            brlToQwerty[D24] = HidKeyCode.HID_KEY_I;
            brlToQwerty[D245] = HidKeyCode.HID_KEY_J;
            brlToQwerty[D13] = HidKeyCode.HID_KEY_K;
            brlToQwerty[D123] = HidKeyCode.HID_KEY_L;
            brlToQwerty[D134] = HidKeyCode.HID_KEY_M;
            brlToQwerty[D1345] = HidKeyCode.HID_KEY_N;
            brlToQwerty[D135] = HidKeyCode.HID_KEY_O;
            brlToQwerty[D1234] = HidKeyCode.HID_KEY_P;
            brlToQwerty[D12345] = HidKeyCode.HID_KEY_Q;
            brlToQwerty[D1235] = HidKeyCode.HID_KEY_R;
            brlToQwerty[D234] = HidKeyCode.HID_KEY_S;
            brlToQwerty[D2345] = HidKeyCode.HID_KEY_T;
            brlToQwerty[D136] = HidKeyCode.HID_KEY_U;
            brlToQwerty[D1236] = HidKeyCode.HID_KEY_V;
            brlToQwerty[D2456] = HidKeyCode.HID_KEY_W;
            brlToQwerty[D1346] = HidKeyCode.HID_KEY_X;
            brlToQwerty[D13456] = HidKeyCode.HID_KEY_Y;
            brlToQwerty[D1356] = HidKeyCode.HID_KEY_Z;
            brlToQwerty[D46] = HidKeyCode.HID_KEY_TAB;

            fnBrlToQwerty[D1] = HidKeyCode.HID_KEY_F1;
            fnBrlToQwerty[D12] = HidKeyCode.HID_KEY_F2;
            fnBrlToQwerty[D14] = HidKeyCode.HID_KEY_F3;
            fnBrlToQwerty[D145] = HidKeyCode.HID_KEY_F4;
            fnBrlToQwerty[D15] = HidKeyCode.HID_KEY_F5;
            fnBrlToQwerty[D124] = HidKeyCode.HID_KEY_F6;
            fnBrlToQwerty[D1245] = HidKeyCode.HID_KEY_F7;
            fnBrlToQwerty[D125] = HidKeyCode.HID_KEY_F8;
            fnBrlToQwerty[D24] = HidKeyCode.HID_KEY_F9;
            fnBrlToQwerty[D245] = HidKeyCode.HID_KEY_F10;
            fnBrlToQwerty[D13] = HidKeyCode.HID_KEY_F11;
            fnBrlToQwerty[D123] = HidKeyCode.HID_KEY_F12;

            fnBrlToQwerty[D2] = HidKeyCode.HID_KEY_1;
            fnBrlToQwerty[D23] = HidKeyCode.HID_KEY_2;
            fnBrlToQwerty[D25] = HidKeyCode.HID_KEY_3;
            fnBrlToQwerty[D256] = HidKeyCode.HID_KEY_4;
            fnBrlToQwerty[D26] = HidKeyCode.HID_KEY_5;
            fnBrlToQwerty[D235] = HidKeyCode.HID_KEY_6;
            fnBrlToQwerty[D2356] = HidKeyCode.HID_KEY_7;
            fnBrlToQwerty[D236] = HidKeyCode.HID_KEY_8;
            fnBrlToQwerty[D35] = HidKeyCode.HID_KEY_9;
            fnBrlToQwerty[D356] = HidKeyCode.HID_KEY_0;

            fnBrlToQwerty[D2345] = HidKeyCode.HID_KEY_TAB;
        }

        /// <summary>
        /// In the stream format, a byte from 0x00 to 0x7F is a key value stored at the current
        /// position, which then advances. A byte from 0x80 to 0xBF sets the low six bits of the
        /// position, and one from 0xC0 to 0xFF sets bits 6 and 7 from its low two bits. The
        /// position starts at 1, zero entries are skipped, and a table value of 0x80 or more would
        /// be read back as a marker. The method returns true once every entry through 255 is
        /// written; false means the chunk filled, and index then names where the next call resumes.
        /// </summary>
        public static bool SerializeProtobufMap(byte[] inputMap, ref STMBraille2Qwerty.STMBraille2Qwerty outputMap, ref ushort index)
        {
            // The length of the incoming Map sets the chunk capacity, and the result is trimmed to
            // the bytes actually used.
            byte[] encoded = new byte[outputMap.Map.Length];
            ushort destIdx = 0;
            ushort prevFlag = 0;

            if (index < 1)
                index = 1;

            // A resumed chunk must tell the decoder, which starts at 1, where it begins: it writes
            // a low-bits marker here, then a high-bits marker below when index is above 63.
            if (index != 1)
            {
                encoded[destIdx++] = (byte)((index & 0x3F) | 0x80);
            }

            // prevFlag starts at 0 to match the decoder's start, so the high-bits marker is only
            // needed from 64 on; passing -1 removes the length limit.
            if ((index & 0xC0) != prevFlag)
            {
                AddExtendedBytes(encoded, ref destIdx, ref prevFlag, index, -1);
            }

            ushort srcIdx = index;
            for (; srcIdx < BrlToQwertyMapSize; srcIdx++)
            {
                if (inputMap[srcIdx] != 0)
                {
                    // An entry right after the last written one needs no position marker. The
                    // limit of Length-1 keeps one byte free for the value after a possible
                    // high-bits marker.
                    if (srcIdx == index)
                    {
                        if ((srcIdx & 0xC0) != prevFlag && !AddExtendedBytes(encoded, ref destIdx, ref prevFlag, srcIdx, encoded.Length - 1))
                            break;
                        if (destIdx >= encoded.Length)
                            break;
                        encoded[destIdx++] = inputMap[srcIdx];
                    }
                    else
                    {
                        // After a gap of zero entries, the position marker and the value need two
                        // bytes, so the high-bits marker is limited to Length-2 and the loop stops
                        // unless two bytes remain. For example, entries 1=4, 2=5 and 0x45=4
                        // starting from index 1 encode as 04 05 C1 85 04.
                        if ((srcIdx & 0xC0) != prevFlag && !AddExtendedBytes(encoded, ref destIdx, ref prevFlag, srcIdx, encoded.Length - 2) || destIdx >= encoded.Length - 1)
                            break;

                        // index mirrors the position the decoder will be at, so a later entry at
                        // srcIdx == index can be written bare.
                        index = srcIdx;
                        encoded[destIdx++] = (byte)((srcIdx & 0x3F) | 0x80);
                        encoded[destIdx++] = inputMap[srcIdx];
                    }

                    // This matches the decoder, which advances after every value; on a break,
                    // index is left at the next entry still to send.
                    index++;
                }
            }

            Array.Resize(ref encoded, destIdx);
            outputMap.Map = ByteString.CopyFrom(encoded);
            outputMap.CalculateSize();
            // srcIdx reaches 256 only when the loop ran to the end without a break.
            return srcIdx == BrlToQwertyMapSize;
        }

        /// <summary>
        /// Reads the format described at SerializeProtobufMap into dest, starting at position 1;
        /// entries the stream does not name keep their previous contents. For example, after 04 05
        /// the position is 3. C1 sets bits 6 and 7 to give 0x43, 85 sets the low bits to give 0x45,
        /// and 04 stores 4 at dest[0x45].
        /// </summary>
        public static void ParseProtobufMap(ByteString map, byte[] dest)
        {
            ushort index = 1;

            for (int i = 0; i < map.Length; i++)
            {
                byte b = map[i];
                if ((b & 0xC0) == 0x80)
                {
                    index = (ushort)((index & ~0x3F) | (b & 0x3F));
                }
                else if ((b & 0xC0) == 0xC0)
                {
                    index = (ushort)((index & ~0xC0) | ((b << 6) & 0xC0));
                }
                else
                {
                    dest[index++] = b;
                    // Parsing stops after writing position 255, because the next position would
                    // fall outside a 256-entry table.
                    if (index >= BrlToQwertyMapSize) break;
                }
            }
        }

        /// <summary>
        /// Writes one high-bits marker, 0xC0 plus bits 6 and 7 of srcIdx, and records those bits in
        /// prevFlag so later entries in the same 64-entry block skip it. With a maxLen of zero or
        /// less no limit applies; otherwise it returns false without writing once destIdx reaches
        /// maxLen.
        /// </summary>
        private static bool AddExtendedBytes(byte[] encoded, ref ushort destIdx, ref ushort prevFlag, ushort srcIdx, int maxLen = 0)
        {
            if (maxLen > 0 && destIdx >= maxLen)
                return false;

            encoded[destIdx++] = (byte)(0xC0 | ((srcIdx >> 6) & 0x3));
            prevFlag = (ushort)(srcIdx & 0xC0);
            return true;
        }
    }
}
