/*
 * Options panel for WQL queries that gathers remote-connection, authentication, path, timeout and
 * result-layout choices into a dictionary. On load it fills both level combos with an empty entry
 * followed by the System.Management enum names, and disables the remote group until its check box
 * is ticked.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace Alrivel.TransformerPad
{
    public partial class WqlOptionControl : Alrivel.Jade.JadeUserControl, IParameterable
    {
        public WqlOptionControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ties the remote fields' enabled state to the check box, matching the disabled start set
        /// at the end of the load handler.
        /// </summary>
        private void useRemoteConnectionCheck_CheckedChanged(object sender, EventArgs e)
        {
            remoteConnectionGroup.Enabled = useRemoteConnectionCheck.Checked;
        }

        public Dictionary<string, object> Parameters
        {
            get
            {
                // Builds a new dictionary on each read, so callers get a snapshot of the current
                // control values; computer and username are trimmed, the password is not.
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic["IsRemoteConnection"] = useRemoteConnectionCheck.Checked;
                dic["Computer"] = remoteComputerTb.Text.Trim();
                dic["Authority"] = authorityCombo.Text;
                dic["Username"] = remoteUsernameTb.Text.Trim();
                dic["Password"] = remotePasswordTb.Text;
                dic["AuthenticationLevel"] = authenticationLevelCombo.Text;
                dic["ImpersonationLevel"] = impersonationLevelCombo.Text;
                dic["Password"] = remotePasswordTb.Text;
                dic["Path"] = pathTb.Text;
                dic["Timeout"] = timeoutUpDown.Value;
                dic["ArrangeResultLineByLine"] = arrangeLineByLineCheck.Checked;
                return dic;
            }
        }

        public void SetExample(string example)
        {
        }

        private void WqlOptionControl_Load(object sender, EventArgs e)
        {
            authenticationLevelCombo.Items.Clear();
            // The leading empty item lets the combo show no level, which gives an empty Text in
            // Parameters.
            authenticationLevelCombo.Items.Add(string.Empty);
            foreach (string item in Enum.GetNames(typeof(AuthenticationLevel)))
            {
                authenticationLevelCombo.Items.Add(item);
            }
            authenticationLevelCombo.SelectedText = string.Empty;

            impersonationLevelCombo.Items.Clear();
            impersonationLevelCombo.Items.Add(string.Empty);
            foreach (string item in Enum.GetNames(typeof(ImpersonationLevel)))
            {
                impersonationLevelCombo.Items.Add(item);
            }
            impersonationLevelCombo.SelectedText = string.Empty;
            remoteConnectionGroup.Enabled = false;
        }
    }
}
