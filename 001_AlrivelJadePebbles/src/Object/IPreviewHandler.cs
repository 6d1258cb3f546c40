/*
 * COM import of the shell preview handler interface. The host gives it a parent window and
 * rectangle, then asks it to render, resize, take focus or unload. TranslateAccelerator keeps
 * PreserveSig, so its HRESULT is returned, not thrown.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Alrivel.Menhir.Native;
using static Alrivel.Menhir.Native.Win32Struct;

namespace Alrivel.Jade.Pebbles.Object {
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8895b1c6-b41f-4c1c-a562-0d564250836f")]
    internal interface IPreviewHandler {
        void SetWindow(IntPtr hwnd, [In] ref RECT rect);
        void SetRect([In] ref RECT rect);
        void DoPreview();
        void Unload();
        void SetFocus();
        void QueryFocus([Out] out IntPtr phwnd);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        uint TranslateAccelerator([In] ref Message pmsg);
    }
}
