/*
 * COM import of the shell interface that initializes a handler from a file path and an STGM access
 * mode.
 */
using System;
using System.Runtime.InteropServices;

namespace Alrivel.Jade.Pebbles.Object {
 [ComImport]
 [Guid("b7d14566-0509-4cce-a71f-0a554233bd9b")]
 [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
 internal interface IInitializeWithFile {
  void Initialize([MarshalAs(UnmanagedType.LPWStr)] string pszFilePath, uint grfMode);
 }
}
