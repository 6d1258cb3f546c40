/*
 * Installs the program as a service named AlrivelParrotServices that runs under LocalSystem;
 * RunInstaller lets install tools find this class. The name must match the ServiceName set in
 * ParrotServices.InitializeComponent.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Alrivel.ParrotServices
{
	[RunInstaller( true )]
	public class ProjectInstaller : Installer
	{
		#region Private Members
		private IContainer components;
		private ServiceProcessInstaller serviceProcessInstaller;
		private ServiceInstaller serviceInstaller;
		#endregion
		
		#region ctor
		public ProjectInstaller()
		{
			this.InitializeComponent();
		}
		#endregion
		
		#region Events
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Private and Helper Methods
		private void InitializeComponent()
		{
			this.serviceProcessInstaller = new ServiceProcessInstaller();
			this.serviceInstaller = new ServiceInstaller();
			// 
			// serviceProcessInstaller
			// 
			this.serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
			this.serviceProcessInstaller.Password = null;
			this.serviceProcessInstaller.Username = null;
			// 
			// serviceInstaller
			// 
			this.serviceInstaller.ServiceName = "AlrivelParrotServices";
			this.serviceInstaller.DisplayName = "Alrivel Parrot Services";
			this.serviceInstaller.Description = "Alrivel Parrot Services (Hello/Time/Echo)";
			// 
			// ProjectInstaller
			// 
			this.Installers.AddRange( new Installer[] {
			this.serviceProcessInstaller,
			this.serviceInstaller} );
		}
		#endregion
	}
}
