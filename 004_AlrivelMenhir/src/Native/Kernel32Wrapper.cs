using System.Runtime.InteropServices;
using System.Text;

namespace Alrivel.Menhir.Native
{
    public static class Kernel32Wrapper
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool GetVolumeInformation(
            string rootPathName,
            StringBuilder volumeNameBuffer,
            int volumeNameSize,
            out uint volumeSerialNumber,
            out uint maximumComponentLength,
            out uint fileSystemFlags,
            StringBuilder fileSystemNameBuffer,
            int fileSystemNameSize);

        /// <summary>
        /// The serial number of the volume with the given drive letter, 0 when the call fails.
        /// </summary>
        public static uint GetVolumeSerial(char drive)
        {
            uint serial, maxLength, flags;
            var name = new StringBuilder(261);
            var fileSystem = new StringBuilder(261);

            return GetVolumeInformation(drive + @":\", name, name.Capacity, out serial, out maxLength, out flags, fileSystem, fileSystem.Capacity) ? serial : 0;
        }
    }
}
