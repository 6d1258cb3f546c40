/*
 * Shared settable resource manager, with a check that it is set.
 */
using System.Resources;
namespace Alrivel.TransformerPad{
	public static class Messages {
		public static ResourceManager Manager { get; set; }
		public static bool HasManager { get { return Manager != null; } }
	}
}
