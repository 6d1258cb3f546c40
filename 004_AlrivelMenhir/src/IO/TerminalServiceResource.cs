using System;
using System.IO;
using System.Runtime.InteropServices;
using Alrivel.Menhir.Native;

namespace Alrivel.Menhir.IO
{
    /// <summary>
    /// Terminal Service Resource.
    /// </summary>
    public class TerminalServiceResource
    {
        #region Constructors & Destructor
        /// <summary>
        /// Copies a NETRESOURCE from unmanaged memory. The pointer must address memory laid out as
        /// Win32Struct.NETRESOURCE.
        /// </summary>
        public TerminalServiceResource(IntPtr netResourcePtr)
        {
            // PtrToStructure copies the fields into a managed struct, so this instance does not
            // read the source buffer again after construction.
            this._resource = (Win32Struct.NETRESOURCE)Marshal.PtrToStructure(netResourcePtr, typeof(Win32Struct.NETRESOURCE));
        }

        public TerminalServiceResource(Win32Struct.NETRESOURCE resource)
        {
            this._resource = resource;
        }
        #endregion

        #region Fields
        private Win32Struct.NETRESOURCE _resource;

        private const string TerminalServiceContainerName = "Microsoft Terminal Services";

        private const string TerminalServiceContainerClientName = "\\\\tsclient";
        #endregion

        #region Properties
        #region IsContainer
        /// <summary>
        /// Gets a value indicating whether this instance is container.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is container; otherwise, <c>false</c>.
        /// </value>
        public bool IsContainer
        {
            get
            {
                // Usage is a flag set, so the test masks one bit rather than comparing for
                // equality; other usage bits may also be set.
                return (this.Usage & Win32Enum.RESOURCE_USAGE.RESOURCEUSAGE_CONTAINER) == Win32Enum.RESOURCE_USAGE.RESOURCEUSAGE_CONTAINER;
            }
        }
        #endregion
        #region IsConnectable
        /// <summary>
        /// Gets a value indicating whether this instance is connectable.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is connectable; otherwise, <c>false</c>.
        /// </value>
        public bool IsConnectable
        {
            get
            {
                return (this.Usage & Win32Enum.RESOURCE_USAGE.RESOURCEUSAGE_CONNECTABLE) == Win32Enum.RESOURCE_USAGE.RESOURCEUSAGE_CONNECTABLE;
            }
        }
        #endregion
        #region IsDisk
        /// <summary>
        /// Gets a value indicating whether this instance is disk.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is disk; otherwise, <c>false</c>.
        /// </value>
        public bool IsDisk
        {
            get
            {
                return (this.Type & Win32Enum.RESOURCE_TYPE.RESOURCETYPE_DISK) == Win32Enum.RESOURCE_TYPE.RESOURCETYPE_DISK;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is terminal services container.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is terminal services container; otherwise, <c>false</c>.
        /// </value>
        public bool IsTerminalServicesContainer
        {
            get
            {
                // Only containers whose remote name matches ignoring case count. The enumeration
                // in TerminalServicesShare descends into these.
                return this.IsContainer &&
                    string.Equals(this.RemoteName, TerminalServiceContainerName, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is terminal services client container.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is terminal services client container; otherwise, <c>false</c>.
        /// </value>
        public bool IsTerminalServicesClientContainer
        {
            get
            {
                // Same rule as IsTerminalServicesContainer, but matched against the client
                // container name.
                return this.IsContainer &&
                    string.Equals(this.RemoteName, TerminalServiceContainerClientName, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is a share.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is share; otherwise, <c>false</c>.
        /// </value>
        public bool IsShare
        {
            get
            {
                // Display type is a single value rather than flags, so it is compared for
                // equality.
                return this.DisplayType == Win32Enum.RESOURCE_DISPLAYTYPE.RESOURCEDISPLAYTYPE_SHARE;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is ready.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is ready; otherwise, <c>false</c>.
        /// </value>
        public bool IsReady
        {
            get
            {
                // This only needs a share with a non-empty remote name. Creating a DirectoryInfo
                // does not touch the disk, so a true result does not mean the share answers.
                return this.RemoteRootDirectory != null;
            }
        }
        #endregion
        #region Resource
        /// <summary>
        /// Gets the resource.
        /// </summary>
        /// <value>The resource.</value>
        public Win32Struct.NETRESOURCE Resource
        {
            get
            {
                return this._resource;
            }
        }
        #endregion
        #region ResourceSize
        /// <summary>
        /// Gets the size of the resource.
        /// </summary>
        /// <value>The size of the resource.</value>
        public int ResourceSize
        {
            get
            {
                // Gives the marshaled size of NETRESOURCE. TerminalServicesShare uses it as the
                // step between entries in the enumeration buffer, so the struct layout must match
                // the native one.
                return Marshal.SizeOf(this._resource);
            }
        }
        #endregion
        #region Scope
        /// <summary>
        /// Gets the scope.
        /// </summary>
        /// <value>The scope.</value>
        public Win32Enum.RESOURCE_SCOPE Scope
        {
            get
            {
                return this._resource.dwScope;
            }
        }
        #endregion
        #region Type
        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public Win32Enum.RESOURCE_TYPE Type
        {
            get
            {
                return this._resource.dwType;
            }
        }
        #endregion
        #region DisplayType
        /// <summary>
        /// Gets the type of the display.
        /// </summary>
        /// <value>The type of the display.</value>
        public Win32Enum.RESOURCE_DISPLAYTYPE DisplayType
        {
            get
            {
                return this._resource.dwDisplayType;
            }
        }
        #endregion
        #region Usage
        /// <summary>
        /// Gets the usage.
        /// </summary>
        /// <value>The usage.</value>
        public Win32Enum.RESOURCE_USAGE Usage
        {
            get
            {
                return this._resource.dwUsage;
            }
        }
        #endregion
        #region LocalName
        /// <summary>
        /// Gets the name of the local.
        /// </summary>
        /// <value>The name of the local.</value>
        public string LocalName
        {
            get
            {
                return this._resource.lpLocalName;
            }
        }
        #endregion
        #region RemoteName
        /// <summary>
        /// Gets the name of the remote.
        /// </summary>
        /// <value>The name of the remote.</value>
        public string RemoteName
        {
            get
            {
                return this._resource.lpRemoteName;
            }
        }
        #endregion
        #region RemoteRootDirectory
        /// <summary>
        /// Gets the remote root directory.
        /// </summary>
        /// <value>The remote root directory.</value>
        public DirectoryInfo RemoteRootDirectory
        {
            get
            {
                // Returns null for non-shares and for empty names, which is what IsReady tests
                // for.
                if (this.IsShare && !string.IsNullOrEmpty(this.RemoteName))
                {
                    return new DirectoryInfo(this.RemoteName);
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion
        #region Comment
        /// <summary>
        /// Gets the comment.
        /// </summary>
        /// <value>The comment.</value>
        public string Comment
        {
            get
            {
                return this._resource.lpComment;
            }
        }
        #endregion
        #region Provider
        /// <summary>
        /// Gets the provider.
        /// </summary>
        /// <value>The provider.</value>
        public string Provider
        {
            get
            {
                return this._resource.lpProvider;
            }
        }
        #endregion
        #endregion
    }
}
