using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Alrivel.Menhir.Log;

namespace Alrivel.Menhir.IO {
    /// <summary>
    /// Reads the target path of a Windows .lnk shortcut straight from its binary layout, without
    /// any shell API.
    /// </summary>
    public class LinkFile {

        #region LinkFileHeaderFlags

        private const string LinkClsid = "00021401-0000-0000-C000-000000000046";

        // It contains flags that specify which sections are present in the file. 
        private const uint HeaderFlags_HasLinkTargetIDList = 0x00000001;
        private const uint HeaderFlags_HasLinkInfo = 0x00000002;
        private const uint HeaderFlags_HasName = 0x00000004;
        private const uint HeaderFlags_HasRelativePath = 0x00000008;
        private const uint HeaderFlags_HasWorkingDir = 0x00000010;
        private const uint HeaderFlags_HasArguments = 0x00000020;
        private const uint HeaderFlags_HasIconLocation = 0x00000040;
        private const uint HeaderFlags_IsUnicode = 0x00000080;
        private const uint HeaderFlags_ForceNoLinkInfo = 0x00000100;
        private const uint HeaderFlags_HasExpString = 0x00000200;
        private const uint HeaderFlags_RunInSeparateProcess = 0x00000400;
        private const uint HeaderFlags_Unused1 = 0x00000800;
        private const uint HeaderFlags_HasDarwinID = 0x00001000;
        private const uint HeaderFlags_RunAsUser = 0x00002000;
        private const uint HeaderFlags_HasExpIcon = 0x00004000;
        private const uint HeaderFlags_NoPidlAlias = 0x00008000;
        private const uint HeaderFlags_Unused2 = 0x00010000;
        private const uint HeaderFlags_RunWithShimLayer = 0x00020000;
        private const uint HeaderFlags_ForceNoLinkTrack = 0x00040000;
        private const uint HeaderFlags_EnableTargetMetadata = 0x00080000;
        private const uint HeaderFlags_DisableLinkPathTracking = 0x00100000;
        private const uint HeaderFlags_DisableKnownFolderTracking = 0x00200000;
        private const uint HeaderFlags_DisableKnownFolderAlias = 0x00400000;
        private const uint HeaderFlags_AllowLinkToLink = 0x00800000;
        private const uint HeaderFlags_UnaliasOnSave = 0x01000000;
        private const uint HeaderFlags_PreferEnvironmentPath = 0x02000000;
        private const uint HeaderFlags_KeepLocalIDListForUNCTarget = 0x04000000;

        // It specifies information about the link target. 
        // The following constants provide information links to files. The targets can exist or can be 
        // nonexistent at the time the link is created.
        private const uint HeaderFileAttrFlags_TargetIsReadOnly = 0x00000001;
        private const uint HeaderFileAttrFlags_TargetIsHidden = 0x00000002;
        private const uint HeaderFileAttrFlags_TargetIsSystemFile = 0x00000004;
        private const uint HeaderFileAttrFlags_TargetIsVolumeLabel_Res1 = 0x00000008;
        private const uint HeaderFileAttrFlags_TargetIsDirectory = 0x00000010;
        private const uint HeaderFileAttrFlags_TargetIsArchive = 0x00000020;
        private const uint HeaderFileAttrFlags_TargetIsEncrypted_Res2 = 0x00000040;
        private const uint HeaderFileAttrFlags_TargetIsNormal = 0x00000080;
        private const uint HeaderFileAttrFlags_TargetIsTemporary = 0x00000100;
        private const uint HeaderFileAttrFlags_TargetIsSparseFile = 0x00000200;
        private const uint HeaderFileAttrFlags_TargetIsReparsePointData = 0x00000400;
        private const uint HeaderFileAttrFlags_TargetIsCompressed = 0x00000800;
        private const uint HeaderFileAttrFlags_TargetIsOffline = 0x00001000;
        private const uint HeaderFileAttrFlags_TargetContentNotIndexed = 0x00002000;
        private const uint HeaderFileAttrFlags_TargetIsEncrypted = 0x00004000;

        // It defines the expected window state of an application launched by the link. 
        private const uint HeaderShowWnd_HIDE = 0x00000000;
        private const uint HeaderShowWnd_NORMAL = 0x00000001;
        private const uint HeaderShowWnd_SHOWMINIMIZED = 0x00000002;
        private const uint HeaderShowWnd_SHOWMAXIMIZED = 0x00000003;
        private const uint HeaderShowWnd_SHOWNOACTIVATE = 0x00000004;
        private const uint HeaderShowWnd_SHOW = 0x00000005;
        private const uint HeaderShowWnd_MINIMIZE = 0x00000006;
        private const uint HeaderShowWnd_SHOWMINNOACTIVE = 0x00000007;
        private const uint HeaderShowWnd_SHOWNA = 0x00000008;
        private const uint HeaderShowWnd_RESTORE = 0x00000009;
        private const uint HeaderShowWnd_SHOWDEFAULT = 0x0000000A;

        #endregion

        #region VolumeID

        private const uint VolumeFlags_AvailabeLocal = 0x0001;
        private const uint VolumeFlags_AvailableNetwork = 0x0002;

        // It is a 32-bit, unsigned integer that specifies the type of drive the link target is stored on.
        private const uint LocalVolumeTableType_Unknown = 0x00000000;
        private const uint LocalVolumeTableType_NoRootDirectory = 0x00000001;
        private const uint LocalVolumeTableType_Removable = 0x00000002;
        private const uint LocalVolumeTableType_Fixed = 0x00000003;
        private const uint LocalVolumeTableType_Remote = 0x00000004;
        private const uint LocalVolumeTableType_CdRom = 0x00000005;
        private const uint LocalVolumeTableType_Ram = 0x00000006;

        #endregion

        public string LinkPath { get; private set; }

        public string TargetPath { get; private set; }

        public string Arguments { get; private set; }

        public string WorkingDirectory { get; private set; }

        public static bool IsLinkFile(string lnkPath) {
            // Only the extension is checked; file contents are validated later by
            // GetShortcutTarget.
            return Path.GetExtension(lnkPath).ToLower() == ".lnk";
        }

        public static LinkFile TryCreate(string lnkPath) {
            try {
                if (File.Exists(lnkPath) && IsLinkFile(lnkPath)) {
                    string targetPath = GetShortcutTarget(lnkPath);
                    if (!String.IsNullOrEmpty(targetPath)) {
                        // Arguments and WorkingDirectory are never set here, so they stay null.
                        return new LinkFile {
                            LinkPath = lnkPath,
                            TargetPath = targetPath
                        };
                    }
                }
            }
            catch (Exception ex) {
                // Any parse failure, such as a corrupt header or a bad offset, is logged and turns
                // into a null result.
                TraceLog.IgnoreException(ex);
            }
            return null;
        }

        #region ReadLinkFile

        #region Parsed using instructions specified in "Shell Link (.LNK) Binary File Format"

        /* The file is parsed in the following way:
         * 
         *  [Shell Link Header] S_LINK_HEADER (4c bytes)
         *      [LinkCLSID]  16 bytes 
         *      [LinkFlags]  4 bytes
         *      [FileAttributesFlags]  4 bytes
         *      [CreationTime] 8 bytes
         *      [AccessTime] 8 bytes
         *      [WriteTime] 8 bytes
         *      [FileSize] 4 byteas
         *      [IconIndex] 4 bytes
         *      [ShowCommand] 4 bytes
         *      [HotKey] 2 bytes
         *      [Reserved1] 2 bytes
         *      [Reserved2] 4 bytes
         *      [Reserved3] 4 bytes
         * 
         *  [Shell ItemID List] S_ITEMID_LIST (variable)
         *      [ItemIDListSize] 2 bytes
         *      [ItemIDList] List of Items
         *          [ItemID 1]  List of Items
         *              [ItemIDSize] 2 bytes
         *              [Data] n bytes
         *          ...
         *          [ItemID n]
         *              [ItemIDSize] 2 bytes
         *              [Data] n bytes
         *          [Terminal ID] 2 bytes
         *
         *  [FileLocationInfo] S_FILE_LOCATION_INFO (variable)
         *      [TotalStructureSize] 4 bytes
         *      [FirstStructureOffset] 4 bytes
         *      [CommonNetworkAndPathSectionDataOffset] 4 bytes
         *      [VolumeDataTableStructureOffset] 4 bytes 
         *      [NetworkDeviceTableStructureOffset] 4 bytes
         *      
         *      [VolumeData] S_VOLUME_DATA
         *          [TotalVolumeDataSizeInBytes] 4 bytes
         *          [DriveType] 4 bytes
         *          [VolumeSerialNumber] 4 bytes
         *          [VolumeLabelOffset] 4 bytes
         *          [VolumeLabel]
         *      
         ** We need to get to the [NetworkDeviceTable] or [VolumeData] section depending on the LinkInfo flags
         *      [NetworkDeviceTable] S_NETWORK_DEVICE_TABLE_DATA (includes data beyond this section)
         */

        #endregion

        /// <exception cref="Exception">Link file maybe corrupt and other exceptions</exception>
        private static Encoding EvaluateEncoding(string lnkPath) {
            using (FileStream fs = File.Open(lnkPath, FileMode.Open, FileAccess.Read))
            using (BinaryReader reader = new BinaryReader(fs)) {
                // 20   A 32-bit, unsigned integer that contains the flags that specify
                //      the presence of optional structures.
                fs.Seek(20, SeekOrigin.Begin);
                // LinkInfo strings are stored in the system ANSI code page whether or not the
                // IsUnicode flag at header offset 20 is set.
                if ((reader.ReadUInt32() & HeaderFlags_IsUnicode) == HeaderFlags_IsUnicode) {
                    return Encoding.Default;
                }
            }
            return Encoding.Default;
        }

        /// <param name="lnkPath">Path to the .lnk file</param>
        /// <returns>The specified path in the link file</returns>
        /// <exception cref="Exception">Link file maybe corrupt and other exceptions</exception>
        private static string GetShortcutTarget(string lnkPath) {
            Encoding encoding = EvaluateEncoding(lnkPath);

            using (FileStream fs = File.Open(lnkPath, FileMode.Open, FileAccess.Read))
            using (BinaryReader reader = new BinaryReader(fs, encoding)) {

                // [Shell Link Header] S_LINK_HEADER (4c bytes)
                //     [LinkCLSID]  16 bytes 

                // 0    A 4-byte header size that identifies the size of the shell link header, 
                //      which is fixed and must be 0x0000004C.
                fs.Seek(0x00, SeekOrigin.Begin);
                // The header size is fixed at 0x4C bytes; any other value means this is not a
                // shell link file.
                if (reader.ReadUInt32() != 0x4C)
                    throw new Exception("First 4 byte of link file must start with 0x4C. Link file maybe corrupt.");

                // 4    A class identifier (CLSID). This value must be 0x00021401-0000- 0000-C000-000000000046. 
                // for more information see https://msdn.microsoft.com/en-us/library/dd871305.aspx
                fs.Seek(0x04, SeekOrigin.Begin);
                byte[] clsid = reader.ReadBytes(16);
                if (new Guid(clsid) != new Guid(LinkClsid))
                    throw new Exception(String.Format("LinkCLSID is {0} but should be {1}. Link file maybe corrupt.", new Guid(clsid), new Guid(LinkClsid)));

                // 20   A 32-bit, unsigned integer that contains the flags that specify
                //      the presence of optional structures.
                fs.Seek(0x14, SeekOrigin.Begin);
                uint headerFlags = reader.ReadUInt32();
                // 24   A 32-bit, unsigned integer that contains the flags that specify the
                //      file attributes of the link target, if it is a file system item.
                fs.Seek(0x18, SeekOrigin.Begin);
                uint targetFileAttributeFlags = reader.ReadUInt32();
                // 28   A FILETIME structure that specifies the creation time of the link target in UTC (Coordinated Universal Time).
                //      If the value is zero, there is no creation time.
                fs.Seek(0x1C, SeekOrigin.Begin);
                // Only 4 of the 8 FILETIME bytes are read; these header values are never used
                // after being read.
                uint targetCreationTime = reader.ReadUInt32();
                // 36   A FILETIME structure that specifies the access time of the link
                //      target in UTC (Coordinated Universal Time). If the value is
                //      zero, there is no access time.
                fs.Seek(0x24, SeekOrigin.Begin);
                uint targetAccessTime = reader.ReadUInt32();
                // 44   A FILETIME structure that specifies the write time of the link
                //      target in UTC (Coordinated Universal Time).
                //      If the value is zero, there is no write time.
                fs.Seek(0x2C, SeekOrigin.Begin);
                uint targetWriteTime = reader.ReadUInt32();
                // 52   A 32-bit unsigned integer that specifies the size, in bytes, of
                //      the link target. If the link target file is larger than
                //      0xFFFFFFFF, this value specifies the least significant 32 bits
                //      of the link target file size.
                fs.Seek(0x34, SeekOrigin.Begin);
                uint fileSize = reader.ReadUInt32();
                // 56   A 32-bit signed integer that specifies the index of an icon
                //      within a linked icon location.
                fs.Seek(0x38, SeekOrigin.Begin);
                uint iconIndex = reader.ReadUInt32();
                // 60   A 32-bit unsigned integer that specifies the expected window state of an application launched by the link.
                fs.Seek(0x3C, SeekOrigin.Begin);
                uint showWindow = reader.ReadUInt32();
                // 64   A 16-bit unsigned integer that specifies the keystrokes
                //      that make up the hotkey.
                fs.Seek(0x40, SeekOrigin.Begin);
                // The hotkey field is 2 bytes, but 4 are read; this is harmless because every
                // field is reached with an absolute Seek.
                uint hotKey = reader.ReadUInt32();
                // 68   This value MUST be 0.
                fs.Seek(0x44, SeekOrigin.Begin);
                reader.ReadBytes(2);
                // 70   Unused1 (2 bytes): This value MUST be 0.
                // 72   Unused2 (4 bytes): This value MUST be 0.
                // 76   Unused3 (4 bytes): This value MUST be 0.

                // Shell ItemID List
                // [Shell ItemID List] S_ITEMID_LIST(variable)
                //      [TargetIDList] 

                // 0    A 16-bit, unsigned integer that specifies the size, in bytes, of the LinkTargetIDList structure,
                //      excluding the ItemIDListSize field.
                fs.Seek(0x4C, SeekOrigin.Begin);
                // The item ID list is skipped by its own size, leaving the stream at the start of
                // LinkInfo. When the HasLinkInfo flag is clear, no target path is returned.
                if ((headerFlags & HeaderFlags_HasLinkTargetIDList) == HeaderFlags_HasLinkTargetIDList) {
                    uint itemIdListSize = reader.ReadUInt16();
                    fs.Seek(itemIdListSize, SeekOrigin.Current);
                }
                if ((headerFlags & HeaderFlags_HasLinkInfo) != HeaderFlags_HasLinkInfo)
                    return null;

                // FileLocationInfo
                // [FileLocationInfo] S_FILE_LOCATION_INFO(variable)
                //      [LinkInfoHeader] LINKINFO_HDR

                long linkInfoStart = fs.Position;

                // 0    LinkInfoSize (4 bytes): A 32-bit, unsigned integer that specifies the size, in bytes,
                //      of the LinkInfo structure. All offsets specified in this structure MUST be less than this value.
                reader.ReadUInt32();
                // 4    LinkInfoHeaderSize (4 bytes): A 32-bit, unsigned integer that specifies the size, in bytes, of this structure.
                reader.ReadUInt32();
                // 8    LinkInfoFlags (4 bytes): A 32-bit, unsigned integer containing flags.
                uint linkInfoFlags = reader.ReadUInt32();
                // 12   VolumeIDOffset (4 bytes): A 32-bit, unsigned integer that specifies the location of the
                //      LinkInfo.VolumeID field as the byte offset from the beginning of the LinkInfo structure.
                uint volumeIDOffset = reader.ReadUInt32();
                // 16   LocalBasePathOffset (4 bytes): A 32-bit, unsigned integer that specifies the location of the
                //      LinkInfo.LocalBasePath field as the byte offset from the beginning of the LinkInfo structure.
                uint localBasePathOffset = reader.ReadUInt32();
                // 20   CommonNetworkRelativeLinkOffset (4 bytes): A 32-bit, unsigned integer that specifies the location of the
                //      LinkInfo.CommonNetworkRelativeLink field as the byte offset from the beginning of the LinkInfo structure.
                uint commonNetworkRelativeLinkOffset = reader.ReadUInt32();
                // 24   CommonPathSuffixOffset (4 bytes): A 32-bit, unsigned integer that specifies the location of the
                //      LinkInfo.CommonPathSuffix field as the byte offset from the beginning of the LinkInfo structure.
                uint commonPathSuffixOffset = reader.ReadUInt32();

                // 28   LocalBasePathOffsetUnicode (optional, 4 bytes): A 32-bit, unsigned integer that specifies the location of the
                //      LinkInfo.LocalBasePathUnicode field as the byte offset from the beginning of the LinkInfo structure
                // 32   CommonPathSuffixOffsetUnicode (optional, 4 bytes): A 32-bit, unsigned integer that specifies the location of the
                //      LinkInfo.CommonPathSuffixUnicode field as the byte offset from the beginning of the LinkInfo structure

                // Points to next optional section
                fs.Seek(linkInfoStart, SeekOrigin.Begin);
                // All LinkInfo offsets count from its start, so the stream is reset to
                // linkInfoStart before each relative seek.
                fs.Seek(localBasePathOffset, SeekOrigin.Current);

                // Get local path
                String localBasePath = StreamHelper.ReadUntilNullTerminated(reader);

                // Points to next optional section
                fs.Seek(linkInfoStart, SeekOrigin.Begin);
                fs.Seek(commonPathSuffixOffset, SeekOrigin.Current);

                // Get common path suffix
                String commonPathSuffix = StreamHelper.ReadUntilNullTerminated(reader);

                // Points to next optional section
                fs.Seek(linkInfoStart, SeekOrigin.Begin);

                // Get full local path from one of the sections
                if ((linkInfoFlags & 1) == 1)  // VolumeIDAndLocalBasePath
                {
                    fs.Seek(volumeIDOffset, SeekOrigin.Current);

                    // Start of VolumeIDData
                    long volumeIDStart = fs.Position;

                    // TotalVolumeSizeInBytes
                    reader.ReadUInt32();

                    // DriveType
                    reader.ReadUInt32();

                    // DriveSerialNumber
                    reader.ReadUInt32();

                    uint volumeLabelOffset = reader.ReadUInt32();

                    // The volume label offset counts from the start of VolumeID, not from
                    // LinkInfo. The label is read but not returned.
                    fs.Seek(volumeIDStart + volumeLabelOffset, SeekOrigin.Begin);
                    String volumeLabel = StreamHelper.ReadUntilNullTerminated(reader);

                    // For local targets, LocalBasePath alone is returned; the common path suffix
                    // is not appended.
                    return localBasePath;
                }
                else if ((linkInfoFlags & 2) == 2)  // CommonNetworkRelativeLinkAndPathSuffix 
                {
                    fs.Seek(commonNetworkRelativeLinkOffset, SeekOrigin.Current);

                    // Start of CommonNetworkRelativeLink
                    long commonNetworkRelativeLinkStart = fs.Position;

                    // TotalCommonNetworkRelativeLinkSize
                    reader.ReadUInt32();

                    // Flags
                    reader.ReadUInt32();

                    uint netNameOffset = reader.ReadUInt32();
                    uint deviceNameOffset = reader.ReadUInt32();

                    // NetworkProviderType
                    reader.ReadUInt32();

                    fs.Seek(commonNetworkRelativeLinkStart + netNameOffset, SeekOrigin.Begin);
                    // Example \\SERVER\Share
                    String netName = StreamHelper.ReadUntilNullTerminated(reader);

                    fs.Seek(commonNetworkRelativeLinkStart + deviceNameOffset, SeekOrigin.Begin);
                    // A mapped drive such as "D:" is preferred over the network name. An example
                    // with suffix "x\y.txt" gives "D:\x\y.txt".
                    if (deviceNameOffset != 0) {
                        String deviceName = StreamHelper.ReadUntilNullTerminated(reader);

                        // Example is D: for drive letter or can be empty string too!
                        return String.Format("{0}\\{1}", deviceName, commonPathSuffix);
                    }

                    return String.Format("{0}\\{1}", netName, commonPathSuffix);
                }
                else
                    throw new Exception("Volume flag on file location info is unknown. Link file maybe corrupt.");
            }
        }

        #endregion

    }
}
