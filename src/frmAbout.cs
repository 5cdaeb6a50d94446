/*
 * Shows the changelog dialog. Load expands the single root node built by the designer, the Close
 * button or a click on the picture closes the form, and the link opens a web page after
 * confirmations.
 */
using System;
using System.Windows.Forms;

namespace MapInstaller{
    public partial class frmAbout : Form{
        public frmAbout(){
            InitializeComponent();
        }

        private void pictureBox1_Click(object sender, EventArgs e){
            Close();
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {
            // Nodes[0] is the Changelog root; Expand shows its version nodes but leaves their
            // entries collapsed.
            treeView1.Nodes[0].Expand();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only two Yes answers in a row lead on to the page being opened.
            DialogResult dr = MessageBox.Show("Are you sure?", "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                dr = MessageBox.Show("Really?", "Really?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    dr = MessageBox.Show("Is this you again Marlow?", "Is this you again Marlow?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    MessageBox.Show("Here it comes!", "Here it comes!", MessageBoxButtons.OK, MessageBoxIcon.Question);

                    System.Diagnostics.Process.Start("http://uk.youtube.com/watch?v=eBGIQ7ZuuiU");
                }
            }
        }
    }
}
