using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.Win32;
using System.Windows.Interop;
using Microsoft.VisualBasic.CompilerServices;
using System.Timers;
using System.Text.Json;
using Timer = System.Timers.Timer;

[System.CodeDom.Compiler.GeneratedCode("System.Text.RegularExpressions.Generator", "8.0.14.36720")]
internal sealed class UrlRegex : Regex
{
    internal static readonly UrlRegex Instance = new UrlRegex();
    private UrlRegex() {
        pattern = StringLookup.GetString(-612007403);
        roptions = System.Text.RegularExpressions.RegexOptions.None;
        ValidateMatchTimeout(RegexSettings.MatchTimeout);
        internalMatchTimeout = RegexSettings.MatchTimeout;
        factory = new RunnerFactory();
        capsize = 2;
    }

    private sealed class RunnerFactory : RegexRunnerFactory
    {
        protected override RegexRunner CreateInstance()
        {
            return new Runner();
        }

        private sealed class Runner : RegexRunner
        {
            protected override void Scan(ReadOnlySpan<char> inputSpan)
            {
                while (TryFindNextPossibleStartingPosition(inputSpan) && !TryMatchAtCurrentPosition(inputSpan) && runtextpos != inputSpan.Length)
                {
                    runtextpos++;
                    if (RegexSettings.HasCustomTimeout)
                    {
                        CheckTimeout();
                    }
                }
            }

            private bool TryFindNextPossibleStartingPosition(ReadOnlySpan<char> inputSpan)
            {
                int pos = runtextpos;
                ulong charOffset;
                if (pos <= inputSpan.Length - 10)
                {
                    ReadOnlySpan<char> slice = inputSpan.Slice(pos);
                    int offset = 0;
                    while (offset < slice.Length - 9)
                    {
                        int index = MemoryExtensions.IndexOfAny<char>(slice.Slice(offset), RegexSettings.StartChars);
                        if (index < 0)
                        {
                            break;
                        }
                        offset += index;
                        if ((uint)(offset + 2) >= (uint)slice.Length)
                        {
                            break;
                        }
                        if ((-9218857439962592768L << (int)(charOffset = (uint)(slice[offset + 2] - 67)) & (long)(charOffset - 64uL)) < 0)
                        {
                            if ((-8619889684499136512L << (int)(charOffset = (uint)(slice[offset + 1] - 69)) & (long)(charOffset - 64uL)) < 0)
                            {
                                runtextpos = pos + offset;
                                return true;
                            }
                        }
                        offset++;
                    }
                }
                runtextpos = inputSpan.Length;
                return false;
            }

            private bool TryMatchAtCurrentPosition(ReadOnlySpan<char> inputSpan)
            {
                int pos = runtextpos;
                int matchStart = pos;
                int captureStart = pos;
                int alternationStart = pos;
                int alternationCrawlpos = Crawlpos();
                int nextBranch = 0;
                ReadOnlySpan<char> slice = inputSpan.Slice(pos);

                while (true)
                {
                    int matchedBranch = -1;
                    while (matchedBranch < 0 && nextBranch < 4)
                    {
                        pos = alternationStart;
                        slice = inputSpan.Slice(pos);
                        UncaptureUntil(alternationCrawlpos);
                        int length = -1;
                        switch (nextBranch)
                        {
                        case 0:
                            if ((uint)slice.Length >= 16U && MemoryExtensions.StartsWith(slice, StringLookup.GetString(-612007274).AsSpan(), StringComparison.OrdinalIgnoreCase))
                            {
                                length = 16;
                            }
                            break;
                        case 1:
                            if ((uint)slice.Length >= 13U && MemoryExtensions.StartsWith(slice, StringLookup.GetString(-612007297).AsSpan(), StringComparison.OrdinalIgnoreCase))
                            {
                                length = 13;
                            }
                            break;
                        case 2:
                            if ((uint)slice.Length >= 3U)
                            {
                                char c = slice[0];
                                if (((c | 32) == 107 || c == '\u212a') && MemoryExtensions.StartsWith(slice.Slice(1), StringLookup.GetString(-612007325).AsSpan(), StringComparison.OrdinalIgnoreCase) && (uint)slice.Length >= 4U)
                                {
                                    switch (slice[3])
                                    {
                                    case 'B':
                                    case 'b':
                                        if ((uint)slice.Length >= 6U && MemoryExtensions.StartsWith(slice.Slice(4), StringLookup.GetString(-612007334).AsSpan(), StringComparison.OrdinalIgnoreCase))
                                        {
                                            length = 6;
                                        }
                                        break;
                                    case 'F':
                                    case 'f':
                                        if ((uint)slice.Length >= 8U && MemoryExtensions.StartsWith(slice.Slice(4), StringLookup.GetString(-612007339).AsSpan(), StringComparison.OrdinalIgnoreCase))
                                        {
                                            length = 8;
                                        }
                                        break;
                                    case 'M':
                                    case 'm':
                                        if ((uint)slice.Length >= 7U && MemoryExtensions.StartsWith(slice.Slice(4), StringLookup.GetString(-612007346).AsSpan(), StringComparison.OrdinalIgnoreCase))
                                        {
                                            length = 7;
                                        }
                                        break;
                                    case 'S':
                                    case 's':
                                        if ((uint)slice.Length >= 11U && MemoryExtensions.StartsWith(slice.Slice(4), StringLookup.GetString(-612007368).AsSpan(), StringComparison.OrdinalIgnoreCase))
                                        {
                                            length = 11;
                                        }
                                        break;
                                    }
                                }
                            }
                            break;
                        case 3:
                            if ((uint)slice.Length >= 12U && MemoryExtensions.StartsWith(slice, StringLookup.GetString(-612007370).AsSpan(), StringComparison.OrdinalIgnoreCase))
                            {
                                length = 12;
                            }
                            break;
                        }
                        if (length >= 0)
                        {
                            matchedBranch = nextBranch;
                            pos += length;
                            slice = inputSpan.Slice(pos);
                        }
                        nextBranch++;
                    }

                    if (matchedBranch < 0)
                    {
                        UncaptureUntil(0);
                        return false;
                    }

                    Capture(1, captureStart, pos);
                    if ((uint)slice.Length >= 4U && slice[0] != '\n' && MemoryExtensions.StartsWith(slice.Slice(1), StringLookup.GetString(-612007397).AsSpan(), StringComparison.OrdinalIgnoreCase))
                    {
                        pos += 4;
                        runtextpos = pos;
                        Capture(0, matchStart, pos);
                        return true;
                    }

                    if (RegexSettings.HasCustomTimeout)
                    {
                        CheckTimeout();
                    }
                }
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            private void UncaptureUntil(int capturePosition)
            {
                while (Crawlpos() > capturePosition)
                {
                    Uncapture();
                }
            }
        }
    }
}
