/*
 * Wraps Win32 interop pieces. A secur32 call fetches the current user's name in a chosen format,
 * an event-args type carries one character, and a class holds tables of window-message, hook,
 * window, virtual-key and extended-style constants. The message-list methods group those constants
 * into new lists, built on each call, so callers can search or change them without affecting each
 * other. Some names are aliases that share a value (the FIRST/LAST range markers), so any list
 * holding both names contains that value twice.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Alrivel.Menhir.Native
{
    /// <summary>
    /// Keeps the native import private and exposes only the managed GetUserName.
    /// </summary>
    public static class Secur32Wrapper
    {
        /// <summary>
        /// CharSet.Auto lets the marshaller pick the ANSI or Unicode entry point and convert the
        /// StringBuilder to match. The bool return reports success, and userNameSize is a character
        /// count: it is read as the buffer size on entry and rewritten by the call.
        /// </summary>
        [DllImport("secur32.dll", CharSet=CharSet.Auto)]
        private static extern bool GetUserNameEx(
            Win32Enum.NameFormatType nameFormat,
            StringBuilder userName,
            ref uint userNameSize);

        /// <summary>
        /// Returns the name in the requested format, or null when the call fails, for example when
        /// no name exists in that format or it does not fit the buffer.
        /// </summary>
        public static string GetUserName(Win32Enum.NameFormatType nameFormat)
        {
            // Reserves room for 1024 characters; passing the capacity as the size tells the native
            // side how much room it has.
            var sb = new StringBuilder(1024);
            var size = (uint) sb.Capacity;

            // On failure any partly filled buffer is discarded and null is returned, so callers
            // must test for null rather than for an empty string.
            return GetUserNameEx(nameFormat, sb, ref size) ? sb.ToString() : null;
        }
    }
    /// <summary>
    /// Event data for a key hook: one character, fixed when the object is built.
    /// </summary>
    public class KeyHookEventArgs : EventArgs
    {
        public KeyHookEventArgs(char keyChar)
        {
            KeyChar = keyChar;
        }

        /// <summary>
        /// The private setter keeps the value read-only to handlers once constructed.
        /// </summary>
        public char KeyChar { get; private set; }
    }
    /// <summary>
    /// Groups constants by Win32 area: window messages, hook codes, window indexes, virtual keys
    /// and extended styles, plus methods returning subsets of the messages.
    /// </summary>
    public class Win32Messages
    {
        #region Message Constants
        /// <summary>
        /// WmNULL is 0 and is not included in the AllMessages list.
        /// </summary>
        public const int WmNULL = 0;
        public const int WmCREATE = 0x0001;
        public const int WmDESTROY = 0x0002;
        public const int WmMOVE = 0x003;
        public const int WmSIZE = 0x0005;
        public const int WmACTIVATE = 0x0006;
        public const int WmSETFOCUS = 0x0007;
        public const int WmKILLFOCUS = 0x0008;
        public const int WmENABLE = 0x000A;
        public const int WmSETREDRAW = 0x000B;
        public const int WmSETTEXT = 0x000C;
        public const int WmGETTEXT = 0x000D;
        public const int WmGETTEXTLENGTH = 0x000E;
        public const int WmPAINT = 0x000F;
        public const int WmCLOSE = 0x0010;
        public const int WmQUERYENDSESSION = 0x0011;
        public const int WmQUIT = 0x0012;
        public const int WmQUERYOPEN = 0x0013;
        public const int WmERASEBKGND = 0x0014;
        public const int WmSYSCOLORCHANGE = 0x0015;
        public const int WmENDSESSION = 0x0016;
        public const int WmSHOWWINDOW = 0x0018;
        public const int WmWININICHANGE = 0x001A;
        public const int WmDEVMODECHANGE = 0x001B;
        public const int WmACTIVATEAPP = 0x001C;
        public const int WmFONTCHANGE = 0x001D;
        public const int WmTIMECHANGE = 0x001E;
        public const int WmCANCELMODE = 0x001F;
        public const int WmSETCURSOR = 0x0020;
        public const int WmMOUSEACTIVATE = 0x0021;
        public const int WmCHILDACTIVATE = 0x0022;
        public const int WmQUEUESYNC = 0x0023;
        public const int WmGETMINMAXINFO = 0x0024;
        public const int WmPAINTICON   = 0x0026;
        public const int WmICONERASEBKGND = 0x0027;
        public const int WmNEXTDLGCTL = 0x0028;
        public const int WmSPOOLERSTATUS = 0x002A;
        public const int WmDRAWITEM = 0x002B;
        public const int WmMEASUREITEM = 0x002C;
        public const int WmDELETEITEM = 0x002D;
        public const int WmVKEYTOITEM = 0x002E;
        public const int WmCHARTOITEM = 0x002F;
        public const int WmSETFONT = 0x0030;
        public const int WmGETFONT = 0x0031;
        public const int WmSETHOTKEY = 0x0032;
        public const int WmGETHOTKEY = 0x0033;
        public const int WmQUERYDRAGICON = 0x0037;
        public const int WmCOMPAREITEM = 0x0039;
        public const int WmGETOBJECT = 0x003D;
        public const int WmCOMPACTING = 0x0041;
        public const int WmOTHERWINDOWCREATED = 0x0042;
        public const int WmOTHERWINDOWDESTROYED = 0x0043;
        public const int WmCOMMNOTIFY = 0x0044;
        public const int WmWINDOWPOSCHANGING = 0x0046;
        public const int WmWINDOWPOSCHANGED = 0x0047;
        public const int WmPOWER = 0x0048;
        public const int WmCOPYDATA = 0x004A;
        public const int WmCANCELJOURNAL = 0x004B;
        public const int WmNOTIFY = 0x004E;
        public const int WmINPUTLANGCHANGEREQUEST = 0x0050;
        public const int WmINPUTLANGCHANGE = 0x0051;
        public const int WmTCARD = 0x0052;
        public const int WmHELP = 0x0053;
        public const int WmUSERCHANGED = 0x0054;
        public const int WmNOTIFYFORMAT = 0x0055;
        public const int WmCONTEXTMENU = 0x007B;
        public const int WmSTYLECHANGING = 0x007C;
        public const int WmSTYLECHANGED = 0x007D;
        public const int WmDISPLAYCHANGE = 0x007E;
        public const int WmGETICON = 0x007F;
        public const int WmSETICON = 0x0080;
        public const int WmNCCREATE = 0x0081;
        public const int WmNCDESTROY = 0x0082;
        public const int WmNCCALCSIZE = 0x0083;
        public const int WmNCHITTEST = 0x0084;
        public const int WmNCPAINT = 0x0085;
        public const int WmNCACTIVATE = 0x0086;
        public const int WmGETDLGCODE = 0x0087;
        public const int WmSYNCPAINT = 0x0088;
        public const int WmNCMOUSEMOVE = 0x00A0;
        public const int WmNCLBUTTONDOWN = 0x00A1;
        public const int WmNCLBUTTONUP = 0x00A2;
        public const int WmNCLBUTTONDBLCLK = 0x00A3;
        public const int WmNCRBUTTONDOWN = 0x00A4;
        public const int WmNCRBUTTONUP = 0x00A5;
        public const int WmNCRBUTTONDBLCLK = 0x00A6;
        public const int WmNCMBUTTONDOWN = 0x00A7;
        public const int WmNCMBUTTONUP = 0x00A8;
        public const int WmNCMBUTTONDBLCLK = 0x00A9;
        /// <summary>
        /// WmKEYFIRST and WmKEYDOWN are both 0x0100, and WmKEYLAST is 0x0108. A range test first
        /// &lt;= msg &lt;= last therefore covers key down/up, char, dead char and their SYS
        /// variants.
        /// </summary>
        public const int WmKEYFIRST = 0x0100;
        public const int WmKEYDOWN = 0x0100;
        public const int WmKEYUP = 0x0101;
        public const int WmCHAR = 0x0102;
        public const int WmDEADCHAR = 0x0103;
        public const int WmSYSKEYDOWN = 0x0104;
        public const int WmSYSKEYUP = 0x0105;
        public const int WmSYSCHAR = 0x0106;
        public const int WmSYSDEADCHAR = 0x0107;
        public const int WmKEYLAST = 0x0108;
        public const int WmINITDIALOG = 0x0110;
        public const int WmCOMMAND = 0x0111;
        public const int WmSYSCOMMAND = 0x0112;
        public const int WmTIMER = 0x0113;
        public const int WmHSCROLL = 0x0114;
        public const int WmVSCROLL = 0x0115;
        public const int WmINITMENU = 0x0116;
        public const int WmINITMENUPOPUP = 0x0117;
        public const int WmMENUSELECT = 0x011F;
        public const int WmMENUCHAR = 0x0120;
        public const int WmENTERIDLE = 0x0121;
        public const int WmCTLCOLORMSGBOX = 0x0132;
        public const int WmCTLCOLOREDIT = 0x0133;
        public const int WmCTLCOLORLISTBOX = 0x0134;
        public const int WmCTLCOLORBTN = 0x0135;
        public const int WmCTLCOLORDLG = 0x0136;
        public const int WmCTLCOLORSCROLLBAR = 0x0137;
        public const int WmCTLCOLORSTATIC = 0x0138;
        /// <summary>
        /// WmMOUSEFIRST equals WmMOUSEMOVE (0x0200) and WmMOUSELAST equals WmMBUTTONDBLCLK
        /// (0x0209). WmMOUSEWHEEL at 0x020A lies above that range, so a first..last test does not
        /// match wheel messages.
        /// </summary>
        public const int WmMOUSEFIRST = 0x0200;
        public const int WmMOUSEMOVE = 0x0200;
        public const int WmMOUSEWHEEL = 0x020A;
        public const int WmLBUTTONDOWN = 0x0201;
        public const int WmLBUTTONUP = 0x0202;
        public const int WmLBUTTONDBLCLK = 0x0203;
        public const int WmRBUTTONDOWN = 0x0204;
        public const int WmRBUTTONUP = 0x0205;
        public const int WmRBUTTONDBLCLK = 0x0206;
        public const int WmMBUTTONDOWN = 0x0207;
        public const int WmMBUTTONUP = 0x0208;
        public const int WmMBUTTONDBLCLK = 0x0209;
        public const int WmMOUSELAST = 0x0209;
        public const int WmPARENTNOTIFY = 0x0210;
        public const int WmENTERMENULOOP = 0x0211;
        public const int WmEXITMENULOOP = 0x0212;
        public const int WmMDICREATE = 0x0220;
        public const int WmMDIDESTROY = 0x0221;
        public const int WmMDIACTIVATE = 0x0222;
        public const int WmMDIRESTORE = 0x0223;
        public const int WmMDINEXT = 0x0224;
        public const int WmMDIMAXIMIZE = 0x0225;
        public const int WmMDITILE = 0x0226;
        public const int WmMDICASCADE = 0x0227;
        public const int WmMDIICONARRANGE = 0x0228;
        public const int WmMDIGETACTIVE = 0x0229;
        public const int WmMDISETMENU = 0x0230;
        public const int WmDROPFILES = 0x0233;
        public const int WmMDIREFRESHMENU = 0x0234;
        public const int WmCUT = 0x0300;
        public const int WmCOPY = 0x0301;
        public const int WmPASTE = 0x0302;
        public const int WmCLEAR = 0x0303;
        public const int WmUNDO = 0x0304;
        public const int WmRENDERFORMAT = 0x0305;
        public const int WmRENDERALLFORMATS = 0x0306;
        public const int WmDESTROYCLIPBOARD = 0x0307;
        public const int WmDRAWCLIPBOARD = 0x0308;
        public const int WmPAINTCLIPBOARD = 0x0309;
        public const int WmVSCROLLCLIPBOARD = 0x030A;
        public const int WmSIZECLIPBOARD = 0x030B;
        public const int WmASKCBFORMATNAME = 0x030C;
        public const int WmCHANGECBCHAIN = 0x030D;
        public const int WmHSCROLLCLIPBOARD = 0x030E;
        public const int WmQUERYNEWPALETTE = 0x030F;
        public const int WmPALETTEISCHANGING = 0x0310;
        public const int WmPALETTECHANGED = 0x0311;
        public const int WmHOTKEY = 0x0312;
        public const int WmPRINT = 0x0317;
        public const int WmPRINTCLIENT = 0x0318;
        public const int WmPENWINFIRST = 0x0380;
        public const int WmPENWINLAST = 0x038F;
        /// <summary>
        /// WmUSER marks the start of the range for application-defined messages.
        /// </summary>
        public const int WmUSER = 0x0400;
        /// <summary>
        /// Out of numeric order, and not included in any of the list methods below.
        /// </summary>
        public const int WmSHAREDMENU = 0x01E2;
        #endregion Message Constants

        #region Hook Constants
        /// <summary>
        /// Hook code meaning the hook procedure should process the message it was given.
        /// </summary>
        public const int HcACTION = 0;
        #endregion Hook Constants

        #region Window Constants
        /// <summary>
        /// Hook type ids for SetWindowsHookEx (the WH_ names and WhCALLWNDPROC). GwlWNDPROC is the
        /// negative index used to read or replace a window procedure through Get/SetWindowLong.
        /// </summary>
        public const int WhCALLWNDPROC = 4;
        public const int GwlWNDPROC = -4;
        public const int WH_MOUSE_LL = 14;
        public const int WH_KEYBOARD_LL = 13;
        public const int WH_MOUSE = 7;
        public const int WH_KEYBOARD = 2;
        /// <summary>
        /// Virtual-key codes for Shift, Caps Lock and Num Lock, typed as byte.
        /// </summary>
        public const byte VK_SHIFT = 0x10;
        public const byte VK_CAPITAL = 0x14;
        public const byte VK_NUMLOCK = 0x90;
        /// <summary>
        /// Relationship codes for GetWindow, selecting the first, last, next, previous, owner or
        /// child window.
        /// </summary>
        public const int GwHWNDFIRST = 0;
        public const int GwHWNDLAST = 1;
        public const int GwHWNDNEXT = 2;
        public const int GwHWNDPREV = 3;
        public const int GwOWNER = 4;
        public const int GwCHILD = 5;
        /// <summary>
        /// Extended window style bits, combined with bitwise OR. The entries equal to zero
        /// (WS_EX_LEFT, WS_EX_LTRREADING, WS_EX_RIGHTSCROLLBAR) are defaults: they add nothing to a
        /// mask and cannot be detected with an AND test.
        /// </summary>
        public const int WS_EX_ACCEPTFILES = 0x00000010;
        public const int WS_EX_APPWINDOW = 0x00040000;
        public const int WS_EX_CLIENTEDGE = 0x00000200;
        public const int WS_EX_COMPOSITED = 0x02000000;
        public const int WS_EX_CONTEXTHELP = 0x00000400;
        public const int WS_EX_CONTROLPARENT = 0x00010000;
        public const int WS_EX_DLGMODALFRAME = 0x00000001;
        public const int WS_EX_LAYERED = 0x00080000;
        public const int WS_EX_LAYOUTRTL = 0x00400000;
        public const int WS_EX_LEFT = 0x00000000;
        public const int WS_EX_LEFTSCROLLBAR = 0x00004000;
        public const int WS_EX_LTRREADING = 0x00000000;
        public const int WS_EX_MDICHILD = 0x00000040;
        public const int WS_EX_NOACTIVATE = 0x08000000;
        public const int WS_EX_NOINHERITLAYOUT = 0x00100000;
        public const int WS_EX_NOPARENTNOTIFY = 0x00000004;
        /// <summary>
        /// Composite style: 0x00000100 (WINDOWEDGE) | 0x00000200 (CLIENTEDGE) = 0x00000300.
        /// </summary>
        public const int WS_EX_OVERLAPPEDWINDOW = 0x00000300;
        /// <summary>
        /// Composite style: 0x100 (WINDOWEDGE) | 0x80 (TOOLWINDOW) | 0x08 (TOPMOST) = 0x188.
        /// </summary>
        public const int WS_EX_PALETTEWINDOW = 0x00000188;
        public const int WS_EX_RIGHT = 0x00001000;
        public const int WS_EX_RIGHTSCROLLBAR = 0x00000000;
        public const int WS_EX_RTLREADING = 0x00002000;
        public const int WS_EX_STATICEDGE = 0x00020000;
        public const int WS_EX_TOOLWINDOW = 0x00000080;
        public const int WS_EX_TOPMOST = 0x00000008;
        public const int WS_EX_TRANSPARENT = 0x00000020;
        public const int WS_EX_WINDOWEDGE = 0x00000100;
        #endregion Window Constants

        /// <summary>
        /// Returns a new list of the message constants from WmCREATE through WmUSER in declaration
        /// order; WmNULL and WmSHAREDMENU are left out. Aliased names (KEYFIRST/KEYDOWN,
        /// MOUSEFIRST/MOUSEMOVE, MOUSELAST/MBUTTONDBLCLK) each add their value twice. Contains
        /// still works as expected, but Count exceeds the number of distinct messages.
        /// </summary>
        public static List<int> AllMessages()
        {
            return new List<int>
                       {
                           WmCREATE,WmDESTROY,WmMOVE,WmSIZE,WmACTIVATE,WmSETFOCUS,WmKILLFOCUS,WmENABLE,WmSETREDRAW
                           ,WmSETTEXT,WmGETTEXT,WmGETTEXTLENGTH, WmPAINT,WmCLOSE,WmQUERYENDSESSION,WmQUIT, WmQUERYOPEN
                           ,WmERASEBKGND,WmSYSCOLORCHANGE,WmENDSESSION,WmSHOWWINDOW, WmWININICHANGE,WmDEVMODECHANGE
                           ,WmACTIVATEAPP,WmFONTCHANGE, WmTIMECHANGE,WmCANCELMODE,WmSETCURSOR,WmMOUSEACTIVATE
                           ,WmCHILDACTIVATE,WmQUEUESYNC,WmGETMINMAXINFO,WmPAINTICON,WmICONERASEBKGND, WmNEXTDLGCTL
                           ,WmSPOOLERSTATUS,WmDRAWITEM,WmMEASUREITEM,WmDELETEITEM,WmVKEYTOITEM,WmCHARTOITEM,WmSETFONT
                           ,WmGETFONT,WmSETHOTKEY,WmGETHOTKEY,WmQUERYDRAGICON,WmCOMPAREITEM,WmGETOBJECT,WmCOMPACTING
                           ,WmOTHERWINDOWCREATED, WmOTHERWINDOWDESTROYED, WmCOMMNOTIFY,WmWINDOWPOSCHANGING, WmWINDOWPOSCHANGED
                           ,WmPOWER,WmCOPYDATA,WmCANCELJOURNAL, WmNOTIFY,WmINPUTLANGCHANGEREQUEST,WmINPUTLANGCHANGE,WmTCARD,WmHELP
                           ,WmUSERCHANGED,WmNOTIFYFORMAT, WmCONTEXTMENU,WmSTYLECHANGING,WmSTYLECHANGED, WmDISPLAYCHANGE,WmGETICON
                           ,WmSETICON,WmNCCREATE, WmNCDESTROY,WmNCCALCSIZE,WmNCHITTEST,WmNCPAINT, WmNCACTIVATE, WmGETDLGCODE
                           ,WmSYNCPAINT,WmNCMOUSEMOVE, WmNCLBUTTONDOWN,WmNCLBUTTONUP, WmNCLBUTTONDBLCLK,WmNCRBUTTONDOWN
                           ,WmNCRBUTTONUP, WmNCRBUTTONDBLCLK,WmNCMBUTTONDOWN, WmNCMBUTTONUP,WmNCMBUTTONDBLCLK, WmKEYFIRST
                           ,WmKEYDOWN,WmKEYUP,WmCHAR,WmDEADCHAR,WmSYSKEYDOWN,WmSYSKEYUP,WmSYSCHAR,WmSYSDEADCHAR
                           ,WmKEYLAST,WmINITDIALOG,WmCOMMAND, WmSYSCOMMAND,WmTIMER, WmHSCROLL,WmVSCROLL, WmINITMENU
                           ,WmINITMENUPOPUP,WmMENUSELECT,WmMENUCHAR,WmENTERIDLE,WmCTLCOLORMSGBOX,WmCTLCOLOREDIT
                           ,WmCTLCOLORLISTBOX, WmCTLCOLORBTN,WmCTLCOLORDLG, WmCTLCOLORSCROLLBAR, WmCTLCOLORSTATIC
                           ,WmMOUSEFIRST,WmMOUSEMOVE,WmMOUSEWHEEL, WmLBUTTONDOWN, WmLBUTTONUP,WmLBUTTONDBLCLK,WmRBUTTONDOWN
                           ,WmRBUTTONUP, WmRBUTTONDBLCLK,WmMBUTTONDOWN, WmMBUTTONUP, WmMBUTTONDBLCLK,WmMOUSELAST
                           ,WmPARENTNOTIFY, WmENTERMENULOOP, WmEXITMENULOOP,WmMDICREATE,WmMDIDESTROY,WmMDIACTIVATE
                           ,WmMDIRESTORE, WmMDINEXT, WmMDIMAXIMIZE, WmMDITILE,WmMDICASCADE, WmMDIICONARRANGE
                           ,WmMDIGETACTIVE, WmMDISETMENU, WmDROPFILES,WmMDIREFRESHMENU,WmCUT,WmCOPY,WmPASTE,WmCLEAR
                           ,WmUNDO,WmRENDERFORMAT, WmRENDERALLFORMATS,WmDESTROYCLIPBOARD, WmDRAWCLIPBOARD, WmPAINTCLIPBOARD
                           ,WmVSCROLLCLIPBOARD, WmSIZECLIPBOARD, WmASKCBFORMATNAME, WmCHANGECBCHAIN, WmHSCROLLCLIPBOARD
                           ,WmQUERYNEWPALETTE,WmPALETTEISCHANGING,WmPALETTECHANGED, WmHOTKEY,WmPRINT, WmPRINTCLIENT
                           ,WmPENWINFIRST,WmPENWINLAST,WmUSER
                       };
        }
        /// <summary>
        /// Mouse-related messages: the client-area mouse range, the wheel, the non-client move and
        /// button messages, and WmMOUSEACTIVATE. Through their aliases, 0x0200 and 0x0209 each
        /// appear twice.
        /// </summary>
        public static List<int> AllMouseMessages()
        {
            return new List<int>
                               {WmMOUSEACTIVATE,WmNCMOUSEMOVE,WmNCLBUTTONDOWN,WmNCLBUTTONUP
                               ,WmNCLBUTTONDBLCLK,WmNCRBUTTONDOWN,WmNCRBUTTONUP,WmNCRBUTTONDBLCLK,WmNCMBUTTONDOWN
                               ,WmNCMBUTTONUP, WmNCMBUTTONDBLCLK,WmMOUSEFIRST,WmMOUSEMOVE,WmMOUSEWHEEL,WmLBUTTONDOWN
                               ,WmLBUTTONUP,WmLBUTTONDBLCLK, WmRBUTTONDOWN,WmRBUTTONUP,WmRBUTTONDBLCLK,WmMBUTTONDOWN
                               ,WmMBUTTONUP, WmMBUTTONDBLCLK,WmMOUSELAST};
        }
        /// <summary>
        /// Key down/up messages only, both plain and SYS. The character messages (WmCHAR, WmSYSCHAR
        /// and the dead-char ones) are excluded. WmKEYFIRST repeats the value of WmKEYDOWN, and
        /// WmKEYLAST adds 0x0108.
        /// </summary>
        public static List<int> AllKeyMessages()
        {
            return
                new List<int>
                    {WmKEYFIRST,WmKEYDOWN,WmKEYUP,WmSYSKEYDOWN,WmSYSKEYUP,WmKEYLAST};
        }
        /// <summary>
        /// Every WmNC* constant: creation, destruction, size calculation, hit-testing, painting,
        /// activation and the non-client mouse messages.
        /// </summary>
        public static List<int> AllNonClientMessages()
        {
            return
                new List<int> {WmNCCREATE, WmNCDESTROY, WmNCCALCSIZE, WmNCHITTEST, WmNCPAINT, WmNCACTIVATE
                    ,WmNCMOUSEMOVE,WmNCLBUTTONDOWN, WmNCLBUTTONUP,WmNCLBUTTONDBLCLK, WmNCRBUTTONDOWN
                    ,WmNCRBUTTONUP, WmNCRBUTTONDBLCLK,WmNCMBUTTONDOWN, WmNCMBUTTONUP,WmNCMBUTTONDBLCLK};
        }
        /// <summary>
        /// Messages whose names start with SYS, mixing colour change, system keys, system chars and
        /// WmSYSCOMMAND. They are grouped by name, not by numeric range.
        /// </summary>
        public static List<int> AllSysMessages()
        {
            return
                new List<int> {WmSYSCOLORCHANGE,WmSYSKEYDOWN,WmSYSKEYUP,WmSYSCHAR, WmSYSDEADCHAR,WmSYSCOMMAND};
        }
    }
}
