/*
 * The result of ActSystemApi.GetSystem: API and SDK version strings plus the culture settings.
 */
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Act.Objects
{
    [DebuggerDisplay("Act-Sys: {apiVersion} - {sdkVersion}")]
    public class ActSystem
    {
        public string apiVersion { get; set; }
        public string sdkVersion { get; set; }
        public ActCulture culture { get; set; }
    }
}
