/*
 * Extends RegistryKey with a method that opens a subkey for writing and creates it when it cannot
 * be opened.
 */
using System.Security.Permissions;

namespace Alrivel.Menhir.Base
{
	public static class RegistryKeyExtensions 
	{
		public static Microsoft.Win32.RegistryKey OpenOrCreateKey( this Microsoft.Win32.RegistryKey self, string name ) 
        {
			Microsoft.Win32.RegistryKey key = self.OpenSubKey( name, true );
			if ( key == null )
				key = self.CreateSubKey( name );

			return key;
		}
	}
}
