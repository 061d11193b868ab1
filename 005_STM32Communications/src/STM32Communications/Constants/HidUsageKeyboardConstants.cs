namespace STM32Communications.Constants
{
    /// <summary>
    /// Key usages from the HID Keyboard/Keypad usage page. They name physical key positions, not
    /// characters: the shifted pairs in the comments hold for a US layout, and the host's layout
    /// decides the character produced. Every value is at most 0xE7, so a cast to byte keeps it
    /// intact. Values 0x00 to 0x03 have no constant, because the standard keeps them for "no key"
    /// and error states.
    /// </summary>
    public class HidUsageKeyboardConstants
    {
        /// <summary>
        /// Letters run without gaps, so a letter's usage is 0x04 plus its alphabet index: 'C' is
        /// 0x04 + 2 = 0x06 and 'Z' is 0x04 + 25 = 0x1D.
        /// </summary>
        public const int HID_KEYBOARD_A = 0x04;       /* 0x04 (4) Keyboard a and A */
        public const int HID_KEYBOARD_B = 0x05;       /* 0x05 (5) Keyboard b and B */
        public const int HID_KEYBOARD_C = 0x06;       /* 0x06 (6) Keyboard c and C */
        public const int HID_KEYBOARD_D = 0x07;       /* 0x07 (7) Keyboard d and D */
        public const int HID_KEYBOARD_E = 0x08;       /* 0x08 (8) Keyboard e and E */
        public const int HID_KEYBOARD_F = 0x09;       /* 0x09 (9) Keyboard f and F */
        public const int HID_KEYBOARD_G = 0x0A;       /* 0x0A (10) Keyboard g and G */
        public const int HID_KEYBOARD_H = 0x0B;       /* 0x0B (11) Keyboard h and H */
        public const int HID_KEYBOARD_I = 0x0C;       /* 0x0C (12) Keyboard i and I */
        public const int HID_KEYBOARD_J = 0x0D;       /* 0x0D (13) Keyboard j and J */
        public const int HID_KEYBOARD_K = 0x0E;       /* 0x0E (14) Keyboard k and K */
        public const int HID_KEYBOARD_L = 0x0F;       /* 0x0F (15) Keyboard l and L */
        public const int HID_KEYBOARD_M = 0x10;       /* 0x10 (16) Keyboard m and M */
        public const int HID_KEYBOARD_N = 0x11;       /* 0x11 (17) Keyboard n and N */
        public const int HID_KEYBOARD_O = 0x12;       /* 0x12 (18) Keyboard o and O */
        public const int HID_KEYBOARD_P = 0x13;       /* 0x13 (19) Keyboard p and P */
        public const int HID_KEYBOARD_Q = 0x14;       /* 0x14 (20) Keyboard q and Q */
        public const int HID_KEYBOARD_R = 0x15;       /* 0x15 (21) Keyboard r and R */
        public const int HID_KEYBOARD_S = 0x16;       /* 0x16 (22) Keyboard s and S */
        public const int HID_KEYBOARD_T = 0x17;       /* 0x17 (23) Keyboard t and T */
        public const int HID_KEYBOARD_U = 0x18;       /* 0x18 (24) Keyboard u and U */
        public const int HID_KEYBOARD_V = 0x19;       /* 0x19 (25) Keyboard v and V */
        public const int HID_KEYBOARD_W = 0x1A;       /* 0x1A (26) Keyboard w and W */
        public const int HID_KEYBOARD_X = 0x1B;       /* 0x1B (27) Keyboard x and X */
        public const int HID_KEYBOARD_Y = 0x1C;       /* 0x1C (28) Keyboard y and Y */
        public const int HID_KEYBOARD_Z = 0x1D;       /* 0x1D (29) Keyboard z and Z */


        /// <summary>
        /// Digits run 1 to 9 and then 0, so 0 does not come before 1. Digits 1 to 9 map to 0x1D + d
        /// (7 gives 0x24), and 0 is 0x27.
        /// </summary>
        public const int HID_KEYBOARD_1 = 0x1E;       /* 0x1E (30) Keyboard 1 and ! */
        public const int HID_KEYBOARD_2 = 0x1F;       /* 0x1F (31) Keyboard 2 and @ */
        public const int HID_KEYBOARD_3 = 0x20;       /* 0x20 (32) Keyboard 3 and # */
        public const int HID_KEYBOARD_4 = 0x21;       /* 0x21 (33) Keyboard 4 and $ */
        public const int HID_KEYBOARD_5 = 0x22;       /* 0x22 (34) Keyboard 5 and % */
        public const int HID_KEYBOARD_6 = 0x23;       /* 0x23 (35) Keyboard 6 and ^ */
        public const int HID_KEYBOARD_7 = 0x24;       /* 0x24 (36) Keyboard 7 and & */
        public const int HID_KEYBOARD_8 = 0x25;       /* 0x25 (37) Keyboard 8 and * */
        public const int HID_KEYBOARD_9 = 0x26;       /* 0x26 (38) Keyboard 9 and ( */
        public const int HID_KEYBOARD_0 = 0x27;       /* 0x27 (39) Keyboard 0 and ) */
        /// <summary>
        /// This is the main Enter key. Keypad Enter (0x58) and the second Return usage (0x9E) are
        /// separate usages, so a handler that matches only this one ignores the other two.
        /// </summary>
        public const int HID_KEYBOARD_RETURN =      0x28;       /* 0x28 (40) Keyboard Return (Enter) */
        public const int HID_KEYBOARD_ESCAPE =      0x29;       /* 0x29 (41) Keyboard ESCAPE */
        /// <summary>
        /// Despite the name, this is the Backspace key. Forward delete is
        /// HID_KEYBOARD_DELETE_FORWARD (0x4C).
        /// </summary>
        public const int HID_KEYBOARD_DELETE =      0x2A;       /* 0x2A (42) Keyboard DELETE (Backspace) */
        public const int HID_KEYBOARD_TAB =         0x2B;       /* 0x2B (43) Keyboard Tab */
        public const int HID_KEYBOARD_SPACEBAR =    0x2C;       /* 0x2C (44) Keyboard Spacebar */
        public const int HID_KEYBOARD_MINUS =       0x2D;       /* 0x2D (45) Keyboard - and _ */
        public const int HID_KEYBOARD_EQUAL_SIGN =  0x2E;       /* 0x2E (46) Keyboard = and + */
        public const int HID_KEYBOARD_OPEN_BRACKET =0x2F;       /* 0x2F (47) Keyboard [ and { */
        public const int HID_KEYBOARD_CLOSE_BRACKET =0x30;      /* 0x30 (48) Keyboard ] and } */
        public const int HID_KEYBOARD_BACKSLASH     =0x31;      /* 0x31 (49) Keyboard \ and | */
        /// <summary>
        /// This ISO-layout key near Enter has a different usage from HID_KEYBOARD_BACKSLASH even
        /// where the printed symbols overlap, so mapping code needs both.
        /// </summary>
        public const int HID_KEYBOARD_NONUS_HASH    =0x32;      /* 0x32 (50) Keyboard Non-US # and ~ */
        public const int HID_KEYBOARD_SEMICOLON = 0x33;         /* 0x33 (51) Keyboard ; and : */
        public const int HID_KEYBOARD_APOSTROPHE= 0x34;         /* 0x34 (52) Keyboard ‘ and “ */
        public const int HID_KEYBOARD_GRAVE_ACCENT =0x35;       /* 0x35 (53) Keyboard Grave Accent and Tilde */
        public const int HID_KEYBOARD_COMMA     = 0x36;         /* 0x36 (54) Keyboard , and < */
        public const int HID_KEYBOARD_DOT       = 0x37;         /* 0x37 (55) Keyboard . and > */
        public const int HID_KEYBOARD_SLASH     = 0x38;         /* 0x38 (56) Keyboard / and ? */
        /// <summary>
        /// Non-locking Caps Lock, sent as a normal press and release. The locking variants at 0x82
        /// to 0x84 are separate usages.
        /// </summary>
        public const int HID_KEYBOARD_CAPS_LOCK = 0x39;         /* 0x39 (57) Keyboard Caps Lock */
        public const int HID_KEYBOARD_F1        = 0x3A;         /* 0x3A (58) Keyboard F1 */
        public const int HID_KEYBOARD_F2        = 0x3B;         /* 0x3B (59) Keyboard F2 */
        public const int HID_KEYBOARD_F3        = 0x3C;         /* 0x3C (60) Keyboard F3 */
        public const int HID_KEYBOARD_F4        = 0x3D;         /* 0x3D (61) Keyboard F4 */
        public const int HID_KEYBOARD_F5        = 0x3E;         /* 0x3E (62) Keyboard F5 */
        public const int HID_KEYBOARD_F6        = 0x3F;         /* 0x3F (63) Keyboard F6 */
        public const int HID_KEYBOARD_F7        = 0x40;         /* 0x40 (64) Keyboard F7 */
        public const int HID_KEYBOARD_F8        = 0x41;         /* 0x41 (65) Keyboard F8 */
        public const int HID_KEYBOARD_F9        = 0x42;         /* 0x42 (66) Keyboard F9 */
        public const int HID_KEYBOARD_F10       = 0x43;         /* 0x43 (67) Keyboard F10 */
        public const int HID_KEYBOARD_F11       = 0x44;         /* 0x44 (68) Keyboard F11 */
        public const int HID_KEYBOARD_F12       = 0x45;         /* 0x45 (69) Keyboard F12 */
        public const int HID_KEYBOARD_PRINT_SCREEN  = 0x46;     /* 0x46 (70) Keyboard PrintScreen */
        public const int HID_KEYBOARD_SCROLL_LOCK   = 0x47;     /* 0x47 (71) Keyboard Scroll Lock */
        public const int HID_KEYBOARD_PAUSE         = 0x48;     /* 0x48 (72) Keyboard Pause */
        public const int HID_KEYBOARD_INSERT        = 0x49;     /* 0x49 (73) Keyboard Insert */
        public const int HID_KEYBOARD_HOME          = 0x4A;     /* 0x4A (74) Keyboard Home */
        public const int HID_KEYBOARD_PAGE_UP       = 0x4B;     /* 0x4B (75) Keyboard PageUp */
        /// <summary>
        /// Forward delete. It pairs with HID_KEYBOARD_DELETE (0x2A), which is Backspace.
        /// </summary>
        public const int HID_KEYBOARD_DELETE_FORWARD= 0x4C;     /* 0x4C (76) Keyboard Delete Forward */
        public const int HID_KEYBOARD_END           = 0x4D;     /* 0x4D (77) Keyboard End */
        public const int HID_KEYBOARD_PAGE_DOWN     = 0x4E;     /* 0x4E (78) Keyboard PageDown */
        /// <summary>
        /// The arrow order is right, left, down, up. Don't derive an arrow from a direction index
        /// that assumes up, down, left, right.
        /// </summary>
        public const int HID_KEYBOARD_RIGHT_ARROW   = 0x4F;     /* 0x4F (79) Keyboard RightArrow */
        public const int HID_KEYBOARD_LEFT_ARROW    = 0x50;     /* 0x50 (80) Keyboard LeftArrow */
        public const int HID_KEYBOARD_DOWN_ARROW    = 0x51;     /* 0x51 (81) Keyboard DownArrow */
        public const int HID_KEYBOARD_UP_ARROW      = 0x52;     /* 0x52 (82) Keyboard UpArrow */
        /// <summary>
        /// The keypad block starts here. Its keys are separate usages from main keys with the same
        /// symbol, e.g. keypad '-' is 0x56 and main '-' is 0x2D.
        /// </summary>
        public const int HID_KEYPAD_NUMLOCK         = 0x53;     /* 0x53 (83) Keypad Num Lock and Clear */
        public const int HID_KEYPAD_SLASH           = 0x54;     /* 0x54 (84) Keypad / */
        public const int HID_KEYPAD_ASTERISK        = 0x55;     /* 0x55 (85) Keypad * */
        public const int HID_KEYPAD_MINUS           = 0x56;     /* 0x56 (86) Keypad - */
        public const int HID_KEYPAD_PLUS            = 0x57;     /* 0x57 (87) Keypad + */
        public const int HID_KEYPAD_ENTER           = 0x58;     /* 0x58 (88) Keypad Enter */
        /// <summary>
        /// Keypad digits follow the same 1 to 9 then 0 order as the main row. Keypad d (1 to 9) is
        /// 0x58 + d, so 4 gives 0x5C, and keypad 0 is 0x62.
        /// </summary>
        public const int HID_KEYPAD_1               = 0x59;     /* 0x59 (89) Keypad 1 and End */
        public const int HID_KEYPAD_2               = 0x5A;     /* 0x5A (90) Keypad 2 and Down Arrow */
        public const int HID_KEYPAD_3               = 0x5B;     /* 0x5B (91) Keypad 3 and PageDn */
        public const int HID_KEYPAD_4               = 0x5C;     /* 0x5C (92) Keypad 4 and Left Arrow */
        public const int HID_KEYPAD_5               = 0x5D;     /* 0x5D (93) Keypad 5 */
        public const int HID_KEYPAD_6               = 0x5E;     /* 0x5E (94) Keypad 6 and Right Arrow */
        public const int HID_KEYPAD_7               = 0x5F;     /* 0x5F (95) Keypad 7 and Home */
        public const int HID_KEYPAD_8               = 0x60;     /* 0x60 (96) Keypad 8 and Up Arrow */
        public const int HID_KEYPAD_9               = 0x61;     /* 0x61 (97) Keypad 9 and Pg Up */
        public const int HID_KEYPAD_0               = 0x62;     /* 0x62 (98) Keypad 0 and Insert */
        public const int HID_KEYPAD_DOT             = 0x63;     /* 0x63 (99) Keypad . and Delete */
        /// <summary>
        /// This second ISO-layout key, next to left Shift, has a different usage from
        /// HID_KEYBOARD_BACKSLASH (0x31).
        /// </summary>
        public const int HID_KEYBOARD_NONUS_BACKSLASH = 0x64;   /* 0x64 (100) Keyboard Non -US \ and | */
        public const int HID_KEYBOARD_APPLICATION   = 0x65;     /* 0x65 (101) Keyboard Application */
        public const int HID_KEYBOARD_POWER         = 0x66;     /* 0x66 (102) Keyboard Power */
        /// <summary>
        /// Keypad '=' has two usages, here and as HID_KEYPAD_EQUAL_SIGN (0x86), so matching only
        /// one value misses the other.
        /// </summary>
        public const int HID_KEYPAD_EQUAL           = 0x67;     /* 0x67 (103) Keypad = */
        /// <summary>
        /// F13 to F24 do not continue F1 to F12. F1 to F12 cover 0x3A to 0x45, and F13 restarts at
        /// 0x68, so an "F1 + n" offset works only within each run.
        /// </summary>
        public const int HID_KEYBOARD_F13           = 0x68;     /* 0x68 (104) Keyboard F13 */
        public const int HID_KEYBOARD_F14           = 0x69;     /* 0x69 (105) Keyboard F14 */
        public const int HID_KEYBOARD_F15           = 0x6A;     /* 0x6A (106) Keyboard F15 */
        public const int HID_KEYBOARD_F16           = 0x6B;     /* 0x6B (107) Keyboard F16 */
        public const int HID_KEYBOARD_F17           = 0x6C;     /* 0x6C (108) Keyboard F17 */
        public const int HID_KEYBOARD_F18           = 0x6D;     /* 0x6D (109) Keyboard F18 */
        public const int HID_KEYBOARD_F19           = 0x6E;     /* 0x6E (110) Keyboard F19 */
        public const int HID_KEYBOARD_F20           = 0x6F;     /* 0x6F (111) Keyboard F20 */
        public const int HID_KEYBOARD_F21           = 0x70;     /* 0x70 (112) Keyboard F21 */
        public const int HID_KEYBOARD_F22           = 0x71;     /* 0x71 (113) Keyboard F22 */
        public const int HID_KEYBOARD_F23           = 0x72;     /* 0x72 (114) Keyboard F23 */
        public const int HID_KEYBOARD_F24           = 0x73;     /* 0x73 (115) Keyboard F24 */
        public const int HID_KEYBOARD_EXECUTE       = 0x74;     /* 0x74 (116) Keyboard Execute */
        public const int HID_KEYBOARD_HELP          = 0x75;     /* 0x75 (117) Keyboard Help */
        public const int HID_KEYBOARD_MENU          = 0x76;     /* 0x76 (118) Keyboard Menu */
        public const int HID_KEYBOARD_SELECT        = 0x77;     /* 0x77 (119) Keyboard Select */
        public const int HID_KEYBOARD_STOP          = 0x78;     /* 0x78 (120) Keyboard Stop */
        public const int HID_KEYBOARD_AGAIN         = 0x79;     /* 0x79 (121) Keyboard Again */
        public const int HID_KEYBOARD_UNDO          = 0x7A;     /* 0x7A (122) Keyboard Undo */
        public const int HID_KEYBOARD_CUT           = 0x7B;     /* 0x7B (123) Keyboard Cut */
        public const int HID_KEYBOARD_COPY          = 0x7C;     /* 0x7C (124) Keyboard Copy */
        public const int HID_KEYBOARD_PASTE         = 0x7D;     /* 0x7D (125) Keyboard Paste */
        public const int HID_KEYBOARD_FIND          = 0x7E;     /* 0x7E (126) Keyboard Find */
        public const int HID_KEYBOARD_MUTE          = 0x7F;     /* 0x7F (127) Keyboard Mute */
        public const int HID_KEYBOARD_VOLUME_UP     = 0x80;     /* 0x80 (128) Keyboard Volume Up */
        public const int HID_KEYBOARD_VOLUME_DOWN   = 0x81;     /* 0x81 (129) Keyboard Volume Down */
        public const int HID_KEYBOARD_LOCK_CAPS_LOCK = 0x82;    /* 0x82 (130) Keyboard Locking Caps Lock */
        public const int HID_KEYBOARD_LOCK_NUM_LOCK = 0x83;    /* 0x83 (131) Keyboard Locking Num Lock */
        public const int HID_KEYBOARD_LOCK_SCROLL_LOCK = 0x84; /* 0x84 (132) Keyboard Locking Scroll Lock */
        public const int HID_KEYPAD_COMMA           = 0x85;     /* 0x85 (133) Keypad Comma */
        public const int HID_KEYPAD_EQUAL_SIGN      = 0x86;     /* 0x86 (134) Keypad Equal Sign */
        public const int HID_KEYBOARD_INTERNATIONAL_1 = 0x87;   /* 0x87 (135) Keyboard International1 */
        public const int HID_KEYBOARD_INTERNATIONAL_2 = 0x88;   /* 0x88 (136) Keyboard International2 */
        public const int HID_KEYBOARD_INTERNATIONAL_3 = 0x89;   /* 0x89 (137) Keyboard International3 */
        public const int HID_KEYBOARD_INTERNATIONAL_4 = 0x8A;   /* 0x8A (138) Keyboard International4 */
        public const int HID_KEYBOARD_INTERNATIONAL_5 = 0x8B;   /* 0x8B (139) Keyboard International5 */
        public const int HID_KEYBOARD_INTERNATIONAL_6 = 0x8C;   /* 0x8C (140) Keyboard International6 */
        public const int HID_KEYBOARD_INTERNATIONAL_7 = 0x8D;   /* 0x8D (141) Keyboard International7 */
        public const int HID_KEYBOARD_INTERNATIONAL_8 = 0x8E;   /* 0x8E (142) Keyboard International8 */
        public const int HID_KEYBOARD_INTERNATIONAL_9 = 0x8F;   /* 0x8F (143) Keyboard International9 */
        public const int HID_KEYBOARD_LANG_1        = 0x90;     /* 0x90 (144) Keyboard LANG1 */
        public const int HID_KEYBOARD_LANG_2        = 0x91;     /* 0x91 (145) Keyboard LANG2 */
        public const int HID_KEYBOARD_LANG_3        = 0x92;     /* 0x92 (146) Keyboard LANG3 */
        public const int HID_KEYBOARD_LANG_4        = 0x93;     /* 0x93 (147) Keyboard LANG4 */
        public const int HID_KEYBOARD_LANG_5        = 0x94;     /* 0x94 (148) Keyboard LANG5 */
        public const int HID_KEYBOARD_LANG_6        = 0x95;     /* 0x95 (149) Keyboard LANG6 */
        public const int HID_KEYBOARD_LANG_7        = 0x96;     /* 0x96 (150) Keyboard LANG7 */
        public const int HID_KEYBOARD_LANG_8        = 0x97;     /* 0x97 (151) Keyboard LANG8 */
        public const int HID_KEYBOARD_LANG_9        = 0x98;     /* 0x98 (152) Keyboard LANG9 */
        public const int HID_KEYBOARD_ALTERNATE_ERASE = 0x99;   /* 0x99 (153) Keyboard Alternate Erase */
        public const int HID_KEYBOARD_SYSREQ        = 0x9A;     /* 0x9A (154) Keyboard SysReq/Attention */
        public const int HID_KEYBOARD_CANCEL        = 0x9B;     /* 0x9B (155) Keyboard Cancel */
        public const int HID_KEYBOARD_CLEAR         = 0x9C;     /* 0x9C (156) Keyboard Clear */
        public const int HID_KEYBOARD_PRIOR         = 0x9D;     /* 0x9D (157) Keyboard Prior */
        /// <summary>
        /// A second Return usage, distinct from HID_KEYBOARD_RETURN (0x28).
        /// </summary>
        public const int HID_KEYBOARD_RETURN_1      = 0x9E;     /* 0x9E (158) Keyboard Return */
        public const int HID_KEYBOARD_SEPARATOR     = 0x9F;     /* 0x9F (159) Keyboard Separator */
        public const int HID_KEYBOARD_OUT           = 0xA0;     /* 0xA0 (160) Keyboard Out */
        public const int HID_KEYBOARD_OPER          = 0xA1;     /* 0xA1 (161) Keyboard Oper */
        public const int HID_KEYBOARD_CLEAR_AGAIN   = 0xA2;     /* 0xA2 (162) Keyboard Clear/Again */
        public const int HID_KEYBOARD_CRSEL_PROPS   = 0xA3;     /* 0xA3 (163) Keyboard CrSel/Props */
        public const int HID_KEYBOARD_EXSEL         = 0xA4;     /* 0xA4 (164) Keyboard ExSel */
        /// <summary>
        /// No constants exist for 0xA5 to 0xAF or 0xB2 to 0xB5, so code that walks this range must
        /// not assume every value has a name.
        /// </summary>
        public const int HID_KEYPAD_00              = 0xB0;     /* 0xB0 (176) Keypad 00 */
        public const int HID_KEYPAD_000             = 0xB1;     /* 0xB1 (177) Keypad 000 */
        public const int HID_KEYPAD_OPEN_PARENTHESIS= 0xB6;     /* 0xB6 (182) Keypad ( */
        public const int HID_KEYPAD_CLOSE_PARENTHESIS= 0xB7;    /* 0xB7 (183) Keypad ) */
        public const int HID_KEYPAD_OPEN_BRACE      = 0xB8;     /* 0xB8 (184) Keypad { */
        public const int HID_KEYPAD_CLOSE_BRACE     = 0xB9;     /* 0xB9 (185) Keypad } */
        public const int HID_KEYPAD_TAB             = 0xBA;     /* 0xBA (186) Keypad Tab */
        public const int HID_KEYPAD_BACKSPACE       = 0xBB;     /* 0xBB (187) Keypad Backspace */
        public const int HID_KEYPAD_A               = 0xBC;     /* 0xBC (188) Keypad A */
        public const int HID_KEYPAD_B               = 0xBD;     /* 0xBD (189) Keypad B */
        public const int HID_KEYPAD_C               = 0xBE;     /* 0xBE (190) Keypad C */
        public const int HID_KEYPAD_D               = 0xBF;     /* 0xBF (191) Keypad D */
        public const int HID_KEYPAD_E               = 0xC0;     /* 0xC0 (192) Keypad E */
        public const int HID_KEYPAD_F               = 0xC1;     /* 0xC1 (193) Keypad F */
        public const int HID_KEYPAD_XOR             = 0xC2;     /* 0xC2 (194) Keypad XOR */
        public const int HID_KEYPAD_CARET           = 0xC3;     /* 0xC3 (195) Keypad ^ */
        public const int HID_KEYPAD_PERCENT         = 0xC4;     /* 0xC4 (196) Keypad % */
        public const int HID_KEYPAD_LESS_THEN       = 0xC5;     /* 0xC5 (197) Keypad < */
        public const int HID_KEYPAD_GREATER_THEN    = 0xC6;     /* 0xC6 (198) Keypad > */
        public const int HID_KEYPAD_AMPERSAND       = 0xC7;     /* 0xC7 (199) Keypad & */
        public const int HID_KEYPAD_DOUBLE_AMPERSAND= 0xC8;     /* 0xC8 (200) Keypad && */
        public const int HID_KEYPAD_PIPE            = 0xC9;     /* 0xC9 (201) Keypad | */
        public const int HID_KEYPAD_DOUBLE_PIPE     = 0xCA;     /* 0xCA (202) Keypad || */
        public const int HID_KEYPAD_COLON           = 0xCB;     /* 0xCB (203) Keypad : */
        public const int HID_KEYPAD_HASH            = 0xCC;     /* 0xCC (204) Keypad # */
        public const int HID_KEYPAD_SPACE           = 0xCD;     /* 0xCD (205) Keypad Space */
        public const int HID_KEYPAD_AT              = 0xCE;     /* 0xCE (206) Keypad @ */
        public const int HID_KEYPAD_BANG            = 0xCF;     /* 0xCF (207) Keypad ! */
        public const int HID_KEYPAD_MEM_STORE       = 0xD0;     /* 0xD0 (208) Keypad Memory Store */
        public const int HID_KEYPAD_MEM_RECALL      = 0xD1;     /* 0xD1 (209) Keypad Memory Recall */
        public const int HID_KEYPAD_MEM_CLEAR       = 0xD2;     /* 0xD2 (210) Keypad Memory Clear */
        public const int HID_KEYPAD_MEM_ADD         = 0xD3;     /* 0xD3 (211) Keypad Memory Add */
        public const int HID_KEYPAD_MEM_SUBTRACT    = 0xD4;     /* 0xD4 (212) Keypad Memory Subtract */
        public const int HID_KEYPAD_MEM_MULTIPLY    = 0xD5;     /* 0xD5 (213) Keypad Memory Multiple */
        public const int HID_KEYPAD_MEM_DIVIDE      = 0xD6;     /* 0xD6 (214) Keypad Memory Divide */
        public const int HID_KEYPAD_PLUS_MINUS      = 0xD7;     /* 0xD7 (215) Keypad +/- */
        public const int HID_KEYPAD_CLEAR           = 0xD8;     /* 0xD8 (216) Keypad Clear */
        public const int HID_KEYPAD_CLEAR_ENTRY     = 0xD9;     /* 0xD9 (217) Keypad Clear Entry */
        public const int HID_KEYPAD_BINARY          = 0xDA;     /* 0xDA (218) Keypad Binary */
        public const int HID_KEYPAD_OCTAL           = 0xDB;     /* 0xDB (219) Keypad Octal */
        public const int HID_KEYPAD_DECIMAL         = 0xDC;     /* 0xDC (220) Keypad Decimal */
        public const int HID_KEYPAD_HEXADECIMAL     = 0xDD;     /* 0xDD (221) Keypad Hexadecimal */
        /// <summary>
        /// Modifier usages run 0xE0 to 0xE7, with 0xDE and 0xDF unnamed before them. In a
        /// boot-protocol keyboard report they travel as bits of the modifier byte rather than as
        /// key codes: bit = usage - 0xE0, so right Shift (0xE5) is bit 5, mask 0x20.
        /// </summary>
        public const int HID_KEYBOARD_L_CTRL        = 0xE0;     /* 0xE0 (224) Keyboard Left Control */
        public const int HID_KEYBOARD_L_SHIFT       = 0xE1;     /* 0xE1 (225) Keyboard Left Shift */
        public const int HID_KEYBOARD_L_ALT         = 0xE2;     /* 0xE2 (226) Keyboard Left Alt */
        public const int HID_KEYBOARD_L_GUI         = 0xE3;     /* 0xE3 (227) Keyboard Left GUI */
        /// <summary>
        /// Each right-hand modifier is the left-hand one plus 4, e.g. left Ctrl is 0xE0 and right
        /// Ctrl is 0xE4.
        /// </summary>
        public const int HID_KEYBOARD_R_CTRL        = 0xE4;     /* 0xE4 (228) Keyboard Right Control */
        public const int HID_KEYBOARD_R_SHIFT       = 0xE5;     /* 0xE5 (229) Keyboard Right Shift */
        public const int HID_KEYBOARD_R_ALT         = 0xE6;     /* 0xE6 (230) Keyboard Right Alt */
        public const int HID_KEYBOARD_R_GUI         = 0xE7;     /* 0xE7 (231) Keyboard Right GUI */
    }
}
