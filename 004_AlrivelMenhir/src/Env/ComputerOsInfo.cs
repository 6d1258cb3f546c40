/*
 * Exposes facts about the current Windows user and machine as static properties: display name,
 * Administrator role membership, elevation, installed .NET Frameworks and the shared hardware info
 * object.
 */
namespace Alrivel.Menhir.Env
{
	using Alrivel.Menhir.Log;
	using Alrivel.Menhir.Native;
	using System;
	using System.Collections.Generic;
	using System.Security.Principal;

	public static class ComputerOsInfo
	{
		public static string LoggedInUserDisplayName
		{
			get
			{
				// If the native display-name lookup throws, the exception is logged as ignored and
				// the plain account name is returned.
				try
				{
					return Secur32Wrapper.GetUserName(Win32Enum.NameFormatType.Display);
				}
				catch (Exception x)
				{
					TraceLog.IgnoreException(x);
					return Environment.UserName;
				}
			}
		}

		public static bool IsAdministratorUser
		{
			get
			{
				// Builds a new principal from the current token on each read, so the answer
				// follows the current thread's identity.
				return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
			}
		}

		/// <summary>
		/// True only when the token's owner SID differs from its user SID.
		/// </summary>
		public static bool IsElevatedUser
		{
			get
			{
				var identity = WindowsIdentity.GetCurrent();
				return identity.Owner != identity.User;
			}
		}

		public static IEnumerable<DotNetFrameworkInfo> DotNetFrameworks
		{
			get
			{
				return DotNetFrameworkInfo.All();
			}
		}

		public static HardwareOsInfo Hardware
		{
			get
			{
				return HardwareOsInfo.Instance;
			}
		}
	}
}
