/*
 * Serializable chunk of byte data with a progress percentage and a finished flag. The debugger
 * shows it as its byte count and percentage.
 */
using System;
using System.Diagnostics;

namespace Alrivel.Menhir.Base
{
    [Serializable]
    [DebuggerDisplay("{Data.Length} bytes -> {Percentage} %")]
    public class RemotingDataResponse
    {
        /// <summary>
        /// The parameterless form means no data, 0 percent and not finished.
        /// </summary>
        public RemotingDataResponse() : this(null, 0, false)
        {
        }

        public RemotingDataResponse(byte[] data, short percentage, bool finished)
        {
            Data = data;
            Percentage = percentage;
            Finished = finished;
        }

        public short Percentage { get; set; }
        public bool Finished { get; set; }
        public byte[] Data { get; set; }
    }
}
