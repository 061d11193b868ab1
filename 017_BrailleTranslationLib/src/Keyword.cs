namespace BrailleTranslationLib
{
    /// <summary>
    /// The layout keywords the linear maths back-translation puts in place of the engine's line
    /// markers: each marker's letter and kind between the double angle quotes xAB and xBB.
    /// </summary>
    public static class Keyword
    {
        public const string xAB = "\u00AB";
        public const string xBB = "\u00BB";

        public const string DQ_C_LINEINDENT = xAB + "C:LINEINDENT" + xBB;
        public const string DQ_Q_LINEINDENT = xAB + "Q:LINEINDENT" + xBB;
        public const string DQ_M_LINEINDENT = xAB + "M:LINEINDENT" + xBB;
        public const string DQ_G_LINEINDENT = xAB + "G:LINEINDENT" + xBB;
        public const string DQ_T_LINEINDENT = xAB + "T:LINEINDENT" + xBB;
        public const string DQ_D_LINEINDENT = xAB + "D:LINEINDENT" + xBB;
        public const string DQ_R_LINEINDENT = xAB + "R:LINEINDENT" + xBB;
        public const string DQ_S_LINEINDENT = xAB + "S:LINEINDENT" + xBB;

        public const string DQ_W_LINE_JUST = xAB + "W:LINE JUST" + xBB;
        public const string DQ_K_LINE_JUST = xAB + "K:LINE JUST" + xBB;
        public const string DQ_F_LINE_JUST = xAB + "F:LINE JUST" + xBB;
        public const string DQ_E_LINE_JUST = xAB + "E:LINE JUST" + xBB;
        public const string DQ_I_LINE_JUST = xAB + "I:LINE JUST" + xBB;
        public const string DQ_H_LINE_JUST = xAB + "H:LINE JUST" + xBB;
        public const string DQ_L_LINE_JUST = xAB + "L:LINE JUST" + xBB;

        public const string DQ_P_RIGHT_JUST = xAB + "P:RIGHT JUST" + xBB;
        public const string DQ_X_RIGHT_JUST = xAB + "X:RIGHT JUST" + xBB;
        public const string DQ_Z_RIGHT_JUST = xAB + "Z:RIGHT JUST" + xBB;
        public const string DQ_Y_RIGHT_JUST = xAB + "Y:RIGHT JUST" + xBB;

        public const string DQ_P_RIGHT_RUN = xAB + "P:RIGHT RUN" + xBB;
        public const string DQ_X_RIGHT_RUN = xAB + "X:RIGHT RUN" + xBB;
        public const string DQ_Z_RIGHT_RUN = xAB + "Z:RIGHT RUN" + xBB;
        public const string DQ_Y_RIGHT_RUN = xAB + "Y:RIGHT RUN" + xBB;

        public const string DQ_P_RIGHT_LINE = xAB + "P:RIGHT LINE" + xBB;
        public const string DQ_X_RIGHT_LINE = xAB + "X:RIGHT LINE" + xBB;
        public const string DQ_Z_RIGHT_LINE = xAB + "Z:RIGHT LINE" + xBB;
        public const string DQ_Y_RIGHT_LINE = xAB + "Y:RIGHT LINE" + xBB;
    }
}
