/*
 * Holds the input and output strings of one translation with their positions. The extended form
 * also keeps an output-to-input position map and builds the reverse, input-to-output map from it
 * when constructed.
 */
namespace BrailleTranslationLib.Models
{
    public class BrlTranslationResult
    {
        public BrlTranslationResult(string input, int inputPos, string translated, int outputPos)
        {
            this.Untranslated = input;
            this.InputPos = inputPos;
            this.Translated = translated;
            this.OutputPos = outputPos;
        }

        public string Untranslated { get; set; }
        public int InputPos { get; set; }
        public string Translated { get; set; }
        public int OutputPos { get; set; }
    }

    public class BrlTranslationResultEx : BrlTranslationResult
    {
        public BrlTranslationResultEx(string input, int inputPos, string translated, int outputPos, ushort[] posMap)
            : base(input, inputPos, translated, outputPos)
        {
            PosMap = posMap;
            // RPosMap is built once here, so assigning PosMap later leaves RPosMap unchanged.
            RPosMap = GenerateRPosMap(posMap);
        }

        public ushort[] PosMap { get; set; }

        public ushort[] RPosMap { get; set; }

        /// <summary>
        /// Walks posMap, and each time its value rises, fills the input positions it skipped with
        /// the output index of the previous rise. Input positions past the last rise get the index
        /// of the final rise, and values that do not rise are ignored. Example: posMap [0,0,1,3]
        /// with a 4-character input gives [0,2,2,3].
        /// </summary>
        private ushort[] GenerateRPosMap(ushort[] posMap)
        {
            if (posMap == null || posMap.Length == 0)
                return System.Array.Empty<ushort>();
            int i, len, last;
            int sourceLength = this.Untranslated.Length;
            ushort[] rPosMap = new ushort[sourceLength];

            int destinationLength = posMap.Length;
            last = -1;

            for (len = -1, i = 0; i < destinationLength; i++)
            {
                if (posMap[i] > len)
                {
                    for (; len < posMap[i]; len++)
                        if (len >= 0 && len < sourceLength)
                            rPosMap[len] = (ushort)(last < 0 ? 0 : last);

                    last = i;
                }
            }

            if (len < 0)
                len = 0;

            for (; len < sourceLength; )
                rPosMap[len++] = (ushort)last;

            return rPosMap;
        }

    }
}
