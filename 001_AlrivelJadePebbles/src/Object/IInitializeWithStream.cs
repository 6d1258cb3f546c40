/*
 * COM import of the shell interface that initializes a handler from an IStream, with an STGM
 * access mode.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Alrivel.Jade.Pebbles.Object {
    [ComImport]
    [Guid("b824b49d-22ac-4161-ac8a-9916e8fa3f7f")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IInitializeWithStream {
        void Initialize(IStream pstream, uint grfMode);
    }
}
