namespace Alrivel.Menhir.Env
{
	/// <summary>
	/// The machine the program runs on: its hardware and its operating system.
	/// </summary>
	public static class Computer
	{
		public static HardwareOsInfo Hardware
		{
			get { return ComputerOsInfo.Hardware; }
		}

		public static OsInfo OperationSystem
		{
			get { return OsInfo.Instance; }
		}
	}
}
