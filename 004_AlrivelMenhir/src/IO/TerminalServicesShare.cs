/*
 * Lists the network shares reachable through Terminal Services by walking the Windows network
 * provider enumeration. The first read of Resources creates the list and starts a recursive
 * enumeration from the root of the global network. It descends into the Terminal Services
 * containers and keeps the share entries it finds. Exceptions from enumeration are swallowed, so
 * the list may be partial or empty. GetShares builds a fresh instance, and so a fresh enumeration,
 * on every call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Alrivel.Menhir.Native;

namespace Alrivel.Menhir.IO
{
    /// <summary>
    /// Terminal Services shares.
    /// </summary>
    public class TerminalServicesShare
    {
        #region Fields
        /// <summary>
        /// Each WNetEnumResource batch is written into one buffer of this size, in bytes.
        /// </summary>
        private const int BufferSize = 16384;

        public List<TerminalServiceResource> _resources;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the shared resources.
        /// </summary>
        /// <value>The resources.</value>
        public List<TerminalServiceResource> Resources
        {
            get
            {
                // The list is created before enumerating so that nested calls can add to it. Later
                // reads return the same list without enumerating again.
                if (this._resources == null)
                {
                    this._resources = new List<TerminalServiceResource>();
                    this.InitializeResources();
                }

                return this._resources;
            }
        }
        #endregion

        #region Methods
        private void InitializeResources()
        {
            this._resources.Clear();
            // Passing null starts the enumeration at the top of the network hierarchy.
            this.InitializeResources((object)null);
        }

        private void InitializeResources(object netResource)
        {
            try
            {
                IntPtr enumHandle;
                // A nonzero return means the enumeration could not be opened; the list is left as
                // it is.
                if (MprWrapper.WNetOpenEnum(Win32Enum.RESOURCE_SCOPE.RESOURCE_GLOBALNET, Win32Enum.RESOURCE_TYPE.RESOURCETYPE_ANY, Win32Enum.RESOURCE_USAGE.RESOURCEUSAGE_ALL, netResource, out enumHandle) != 0)
                {
                    return;
                }

                int entries;
                int bufferSize = BufferSize;
                IntPtr buffer = Marshal.AllocHGlobal(bufferSize);
                while (true)
                {
                    // An entry count of -1 asks for as many entries as fit. The size is reset
                    // because each call writes back into both variables.
                    entries = -1;
                    bufferSize = BufferSize;
                    // A nonzero result, including the code for no more items, or an empty batch
                    // ends the loop.
                    if (MprWrapper.WNetEnumResource(enumHandle, ref entries, buffer, ref bufferSize) != 0 || entries <= 0)
                    {
                        break;
                    }

                    // The batch holds NETRESOURCE structures back to back, so each entry is read
                    // at an offset of one marshalled structure size.
                    IntPtr current = buffer;
                    for (int i = 0; i < entries; i++)
                    {
                        var resource = new TerminalServiceResource(current);
                        if (resource.IsTerminalServicesContainer || resource.IsTerminalServicesClientContainer)
                        {
                            // Nested containers are enumerated depth-first, each in its own handle
                            // and buffer, before moving to the next entry in this batch.
                            this.InitializeResources((object)resource.Resource);
                        }

                        current = new IntPtr(current.ToInt64() + resource.ResourceSize);
                        if (resource.IsShare)
                        {
                            this._resources.Add(resource);
                        }
                    }
                }

                // Frees this level's buffer and closes its handle. This is only reached when the
                // loop ends normally, not after an exception.
                Marshal.FreeHGlobal(buffer);
                MprWrapper.WNetCloseEnum(enumHandle);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the shares.
        /// </summary>
        /// <returns>The shared resources.</returns>
        public static List<TerminalServiceResource> GetShares()
        {
            return new TerminalServicesShare().Resources;
        }
        #endregion
    }
}
