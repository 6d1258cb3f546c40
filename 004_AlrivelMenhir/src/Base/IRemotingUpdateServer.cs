using System;

namespace Alrivel.Menhir.Base
{
    /// <summary>
    /// The update server as the Updater reaches it over .NET Remoting (tcp://) or the Alrivel
    /// TcpExecutionServer (tcps://). Paths are relative to the server's update folder.
    /// </summary>
    public interface IRemotingUpdateServer
    {
        /// <summary>
        /// The next chunk of the file from the byte position on; Finished is set on the last one.
        /// </summary>
        RemotingDataResponse DownloadFile(string source, long position);

        [Obsolete("Use DownloadFile(string, long), which returns a RemotingDataResponse.")]
        byte[] DownloadFile(string source, long position, out short percentage, out bool finished);

        string DownloadString(string source);

        /// <summary>
        /// The location of the product's files, which the file URLs of the definition are relative to.
        /// </summary>
        string GetRootLocation(string name);

        bool TestConnection();
    }
}
