/*
 * Watches one folder for .bin files and sends each changed file to the printer port, preceded by a
 * fixed command prefix. The constructor sets the port and starts with the application folder. Load
 * starts watching, and picking a folder pauses the watcher, shows the dialog and then re-arms the
 * watcher through DoWatch. Change events run on the form's thread, so each file is read and
 * written to a fresh GenericIO before the next event is handled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using RESTfulPOS.GenericIO;

namespace eReceiptQuickDEMO
{
    public partial class frmRESTful : Form
    {
        #region VAR DECLARATION
        
        private string _TargetPort = "";
        private string _TargetFolder = "";
        /// <summary>
        /// Owned by the form and disposed with it.
        /// </summary>
        private FileSystemWatcher _FileWatcher = new FileSystemWatcher();

        #endregion







        #region EXCEPTION HANDLING
        protected override void Dispose(bool disposing)
        {
            if (disposing) _FileWatcher.Dispose();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
      

        #region SUB FUNCTIONS

        public frmRESTful(string strTargetPort)
        {
            _TargetPort = strTargetPort;
            _TargetFolder = Application.StartupPath;
            InitializeComponent();
        }

        #endregion

        private void frmRESTful_Load(object sender, EventArgs e)
        {
            DoWatch();
        }

        private void btnPickFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();

            dialog.Description = "Please select one folder";
            dialog.SelectedPath = _TargetFolder;
            dialog.ShowNewFolderButton = false;
            _FileWatcher.EnableRaisingEvents = false;
            dialog.ShowDialog();
            // On Cancel the dialog keeps the path it was given, so watching resumes on the
            // previous folder.
            _TargetFolder = dialog.SelectedPath;
            DoWatch();
        }

        private void DoWatch()
        {
            // Shortened for display: C:\data\bin\rcpt is shown as C:\...\rcpt.
            txtFolder.Text = System.IO.Path.GetPathRoot(_TargetFolder)+"...\\"+ System.IO.Path.GetFileName(_TargetFolder);
            _FileWatcher.Path = _TargetFolder;
            _FileWatcher.NotifyFilter = NotifyFilters.LastWrite;
            _FileWatcher.Filter = "*.bin";
            _FileWatcher.IncludeSubdirectories = false;
            // Events come on the form's thread, where txtLog can be written.
            _FileWatcher.SynchronizingObject = this;
            // Removing the handler before adding it keeps a single handler however often DoWatch
            // runs.
            _FileWatcher.Changed -= new FileSystemEventHandler(_watch_Changed);
            _FileWatcher.Changed += new FileSystemEventHandler(_watch_Changed);
            _FileWatcher.EnableRaisingEvents = true;
        }

        private void _watch_Changed(object sender, FileSystemEventArgs e)
        {
            string FullName = e.FullPath;
            txtLog.Text = e.Name;
            DoPrintReceipt(FullName);
        }

        private void DoPrintReceipt(string FullName)
        {
            // The same prefix goes out before every file, and the file's bytes follow unchanged. A
            // 512 ms pause comes before the port is closed.
            byte[] oCmds = new eReceipt().BinaryOut(new object[] { 0x1B, 0x40, 0x1B, 0x74, 1, 0x1B, 0x52, 8 });
            byte[] oFile = File.ReadAllBytes(FullName);

            GenericIO io = new GenericIO(_TargetPort);
            io.Write(oCmds, 0, oCmds.Length);
            io.Write(oFile, 0, oFile.Length);
            System.Threading.Thread.Sleep(512);
            io.Close();
        }


    }
}
