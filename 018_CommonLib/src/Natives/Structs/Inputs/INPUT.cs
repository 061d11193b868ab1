/*
 * Lays out the input record sequentially for unmanaged calls, and builds keyboard entries from a
 * virtual-key code and flags.
 */
using System;
using System.Runtime.InteropServices;

namespace CommonLib.Natives.Structs.Inputs;

[StructLayout(LayoutKind.Sequential)]
public struct INPUT
{
    public const int INPUT_MOUSE = 0;
    public const int INPUT_KEYBOARD = 1;
    public const int INPUT_HARDWARE = 2;

    public int type;
    public INPUTUNION union;

    /// <summary>
    /// Zeroes the scan code, timestamp and extra info, so only the key code and flags differ
    /// between created entries.
    /// </summary>
    public static INPUT CreateKeyboardInput(ushort key, uint flags)
    {
        return new INPUT
        {
            type = INPUT_KEYBOARD,
            union = new INPUTUNION
            {
                ki = new KEYBDINPUT
                {
                    wVk = key,
                    wScan = 0,
                    dwFlags = flags,
                    time = 0,
                    dwExtraInfo = IntPtr.Zero
                }
            }
        };
    }
}
