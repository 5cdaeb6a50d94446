using System;
using System.Collections;
using System.Windows.Forms;

namespace MapInstaller
{
    /// <summary>
    /// Shown when the chosen download location can't be used: lists the other locations.
    /// OK makes the chosen one active, Abort asks for the settings dialog, Cancel gives up.
    /// </summary>
    public partial class frmQuickLocationChange : Form
    {
        public frmQuickLocationChange(ArrayList servers, int selectedId)
        {
            InitializeComponent();
            foreach (DownloadServer server in servers)
            {
                if (server.Id == selectedId)
                {
                    label1.Text = "The download location \"" + server.Name + "\" can't be used." + Environment.NewLine + "Choose another download location:";
                }
                else
                {
                    cbLocations.Items.Add(server);
                }
            }
            if (cbLocations.Items.Count > 0)
            {
                cbLocations.SelectedIndex = 0;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DownloadServer.SelectedId = ((DownloadServer)cbLocations.SelectedItem).Id;
            DialogResult = DialogResult.OK;
        }
    }
}
