/*
 * Holds the control fields and disposal logic for a Windows Forms test window. The window has a
 * status strip along the bottom, a tab control with several pages, and buttons, check boxes, combo
 * boxes, text boxes, labels and a picture box. Every field is private and starts as null. The code
 * that creates the controls, attaches handlers and adds them to their parents must therefore run
 * before any handler reads them. When the form is disposed explicitly, disposal first releases the
 * optional components container and then passes to the base Form, which tears down the window and
 * its child controls.
 */
namespace LorvaTor
{
    public partial class FormWpTest : System.Windows.Forms.Form
    {
        /// <summary>
        /// The progress bar and the three status labels after this strip are ToolStripItems, not
        /// controls. They appear only once added to the strip's Items collection, and they are
        /// updated by setting properties such as Value or Text on the UI thread.
        /// </summary>
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusCom;
        /// <summary>
        /// Eight TabPage fields are declared below: tabInfo, tabFont, tabImage, tabMaintenance,
        /// tabSetup, tabOther, tabPageMode and tabBarCode. A page shows only after it is added to
        /// this control's TabPages. A page that is never added still exists as an object, but it
        /// and its controls are never displayed.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabInfo;
        /// <summary>
        /// TextBox values, including the size fields that follow, are always strings. Numeric use
        /// needs parsing: empty or non-numeric text makes int.Parse throw, while int.TryParse
        /// returns false.
        /// </summary>
        private System.Windows.Forms.TextBox txtQrOutData;
        /// <summary>
        /// A button does nothing on its own. A click reaches code only through a Click handler
        /// attached to it, so a button with no handler stays inert.
        /// </summary>
        private System.Windows.Forms.Button btnQrInf;
        private System.Windows.Forms.Button btnQrPrint;
        private System.Windows.Forms.TextBox txtQrInfoSizeY;
        private System.Windows.Forms.Button btnQrDataStore;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusTime;
        /// <summary>
        /// The labels whose names end in Ans are plain Label controls. Users cannot edit them, so
        /// their Text changes only when code assigns it.
        /// </summary>
        private System.Windows.Forms.Label lblKanjiFontIdAns;
        private System.Windows.Forms.Label lblPrinterNameAns;
        private System.Windows.Forms.Button btnReadIdEpson;
        private System.Windows.Forms.Label lblManufacturerAns;
        private System.Windows.Forms.Label lblFwVerAns;
        private System.Windows.Forms.Label lblRomIdAns;
        private System.Windows.Forms.Label lblTypeIdAns;
        private System.Windows.Forms.TabPage tabFont;
        private System.Windows.Forms.CheckBox chkBoxKanjiEnable;
        private System.Windows.Forms.CheckBox chkBoxKanjiDoubleWidth;
        private System.Windows.Forms.CheckBox chkBoxKanjiDoubleHigh;
        private System.Windows.Forms.CheckBox chkBoxKanjiUnderline;
        private System.Windows.Forms.CheckBox chkBoxKanjiQuadruple;
        /// <summary>
        /// These four check boxes keep numbered default names. Unless ThreeState is turned on, the
        /// bool Checked property fully describes each one.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.Button btnGbTest;
        private System.Windows.Forms.Button btnBig5Test;
        private System.Windows.Forms.TabPage tabImage;
        /// <summary>
        /// Each ToolStripComboBox is a ToolStripItem that wraps a real ComboBox, reachable through
        /// its ComboBox property. SelectedIndex is -1 and SelectedItem is null when nothing is
        /// chosen, so code reading these fields must handle that case.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStrip6;
        private System.Windows.Forms.ToolStripLabel toolStripLabel17;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbImgSizeX;
        private System.Windows.Forms.ToolStripLabel toolStripLabel18;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbImgSizeY;
        private System.Windows.Forms.Button btnDefineDLImage;
        private System.Windows.Forms.TabPage tabMaintenance;
        private System.Windows.Forms.Button btnPrnDLImage;
        private System.Windows.Forms.Button btnDefNvImage;
        private System.Windows.Forms.Button btnPrnNvImage;
        /// <summary>
        /// The Odo and A text boxes come in matching sets of five, named Hour, Head, Pf, Cut and
        /// Cover. Code that fills or reads one set should treat the other in the same order so each
        /// pair stays aligned.
        /// </summary>
        private System.Windows.Forms.Button btnTripRead;
        private System.Windows.Forms.TextBox txtTripOdoHead;
        private System.Windows.Forms.Label lblTripHead;
        private System.Windows.Forms.Label lblTripPf;
        private System.Windows.Forms.TextBox txtTripOdoPf;
        private System.Windows.Forms.TextBox txtTripOdoCut;
        private System.Windows.Forms.Button btnTripReset;
        private System.Windows.Forms.TextBox txtTripOdoHour;
        /// <summary>
        /// The numbered labels are told apart only by their number. Which caption each shows
        /// depends on where its Text is assigned.
        /// </summary>
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtTripAHour;
        private System.Windows.Forms.TextBox txtTripAHead;
        private System.Windows.Forms.TextBox txtTripAPf;
        private System.Windows.Forms.TextBox txtTripACut;
        private System.Windows.Forms.Button btnTripErase;
        private System.Windows.Forms.Button btnTripSave;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblTripIndex;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtTripOdoCover;
        private System.Windows.Forms.TextBox txtTripACover;
        private System.Windows.Forms.TabPage tabSetup;
        private System.Windows.Forms.Button btnGetRemainCapacityUserNvm;
        private System.Windows.Forms.TabPage tabOther;
        private System.Windows.Forms.Button btnTest300i;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lblSnAns;
        private System.Windows.Forms.Label lblModelIdAns;
        private System.Windows.Forms.Button btnHexDumpTest;
        private System.Windows.Forms.TabPage tabPageMode;
        private System.Windows.Forms.Button btnPageTest1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtQrInfoPrintPossible;
        private System.Windows.Forms.TextBox txtQrInfoSizeX;
        private System.Windows.Forms.Button btnInitPrint;
        /// <summary>
        /// Selections in these tool strip combo boxes are read as strings through Text or
        /// SelectedItem. Any numeric setting taken from them, such as a rate, has to be converted
        /// before use, and a null SelectedItem has to be handled first.
        /// </summary>
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbComNo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbBaudRate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbComFm;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStrip toolStrip7;
        private System.Windows.Forms.ToolStripLabel toolStripLabel21;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbJustification;
        private System.Windows.Forms.ToolStripLabel toolStripLabel22;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox6;
        private System.Windows.Forms.Button btnPrintImage;
        private System.Windows.Forms.ToolStripLabel toolStripLabel11;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbPrnImgMode;
        private System.Windows.Forms.Button btnReadIdLannenia;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button btnLanneniaPagePrint;
        private System.Windows.Forms.Button btnLanneniaPageOn;
        private System.Windows.Forms.ToolStrip toolStrip8;
        private System.Windows.Forms.ToolStripLabel toolStripLabel12;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbPageX2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel13;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbPageY2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel14;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbPageDir;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Button btnEpsonPageMode;
        private System.Windows.Forms.Button btnEpsonStdMode;
        private System.Windows.Forms.ToolStripLabel toolStripLabel23;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbPageX1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel24;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbPageY1;
        private System.Windows.Forms.Button btnSelectPageArea;
        private System.Windows.Forms.Button btnSelectPageDir;
        private System.Windows.Forms.Button btnEpsonPagePrintRetStd;
        private System.Windows.Forms.Button btnEpsonPagePrint;
        private System.Windows.Forms.Button btnPageTest2;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Button btnPartCut;
        private System.Windows.Forms.Button btnFullCut;
        private System.Windows.Forms.Button btnFeedFullCut;
        private System.Windows.Forms.Button btnFeedPartCut;
        private System.Windows.Forms.Button btnPageCpc;
        private System.Windows.Forms.TabPage tabBarCode;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Each style check box holds an independent bool, so any combination can be checked at
        /// once. Code that merges them into one setting must cover every mix of states.
        /// </summary>
        private System.Windows.Forms.CheckBox chkBoxAsciiEmphasize;
        private System.Windows.Forms.CheckBox chkBoxAsciiFontB;
        private System.Windows.Forms.CheckBox chkBoxAsciiUnderline;
        private System.Windows.Forms.CheckBox chkBoxAsciiDoubleWidth;
        private System.Windows.Forms.CheckBox chkBoxAsciiDoubleHigh;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnSetUserDefineChar;
        private System.Windows.Forms.Button btnClrUserDefineChar;
        private System.Windows.Forms.CheckBox chkBoxEnableUserDefCharSet;
        private System.Windows.Forms.Button btnCodePageTest;
        private System.Windows.Forms.Button btnNsTest;
        private System.Windows.Forms.Button btnAsciiTest;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStrip toolStrip5;
        private System.Windows.Forms.ToolStripLabel toolStripLabel15;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbAsciiFont;
        private System.Windows.Forms.ToolStripLabel toolStripLabel16;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbCodePage;
        private System.Windows.Forms.ToolStripLabel toolStripLabel19;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbXSize;
        private System.Windows.Forms.ToolStripLabel toolStripLabel20;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbYSize;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbQrModel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel5;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbQrDotSize;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripLabel toolStripLabel6;
        private System.Windows.Forms.ToolStripComboBox toolStripCmbQrEcl;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label22;
        /// <summary>
        /// The cbo fields are ordinary ComboBox controls. With the DropDownList style the user can
        /// only pick listed items. With other styles, Text may hold typed input that matches no
        /// item, so code should check SelectedIndex before relying on an entry.
        /// </summary>
        private System.Windows.Forms.ComboBox cboHriPosition;
        private System.Windows.Forms.ComboBox cboBarWidth;
        private System.Windows.Forms.ComboBox cboBarHigh;
        private System.Windows.Forms.ComboBox cboBarHriFont;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ComboBox cboBarType;
        private System.Windows.Forms.TextBox txtBarData;
        private System.Windows.Forms.Button btnCode93;
        private System.Windows.Forms.Button btnBarPrint2;
        private System.Windows.Forms.Button btnBarPrint1;
        private System.Windows.Forms.ComboBox cboQrModel;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox cboQrWidth;
        private System.Windows.Forms.ComboBox cboQrEcl;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Button btnFeedPartCut1;
        private System.Windows.Forms.Button btnMitsukpshi;
        private System.Windows.Forms.ComboBox cboKanjiCodeSystem;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox cboKanjiUnderLine;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.ComboBox cboKanjiLeftSpace;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox cboKanjiRightSpace;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        /// <summary>
        /// These sensor text boxes show values as text. Writing to them from a thread other than
        /// the UI thread throws InvalidOperationException when cross-thread checking is active,
        /// which it is by default under a debugger. Results gathered off the UI thread must be
        /// passed back with Invoke or BeginInvoke.
        /// </summary>
        private System.Windows.Forms.TextBox txtSensorValueVin;
        private System.Windows.Forms.TextBox txtSensorValueCover;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Button btnSensorRead;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.TextBox txtSensorValueHdTemp;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox txtSensorValuePe;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox txtSensorValuePne;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox txtSensorValueIf;
        private System.Windows.Forms.ComboBox cboPrintSpeed;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Button btnPageTest4;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.Button btnDleEot;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label38;
        /// <summary>
        /// Six lblDleEot labels form a numbered run but are separate fields, not an array. Code
        /// that fills them by position must keep each number matched to the right field by hand.
        /// </summary>
        private System.Windows.Forms.Label lblDleEot1;
        private System.Windows.Forms.Label lblDleEot5;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label lblDleEot4;
        private System.Windows.Forms.Label lblDleEot3;
        private System.Windows.Forms.Label lblDleEot2;
        private System.Windows.Forms.Label lblDleEot6;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.TextBox txtDip2;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.TextBox txtDip1;
        private System.Windows.Forms.Label label47;
        /// <summary>
        /// The hex and text boxes are separate controls, and nothing links them. Code showing the
        /// same bytes in both must update each one itself.
        /// </summary>
        private System.Windows.Forms.TextBox txtUserNvmInfoHex;
        private System.Windows.Forms.TextBox txtUserNvmInfoText;
        private System.Windows.Forms.ComboBox cboUserNvmKey;
        private System.Windows.Forms.Button btnThaiTest;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.Button btnDraw1Out;
        private System.Windows.Forms.Button btnDraw2Out;
        private System.Windows.Forms.Button btnCp8x8Test;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.TextBox txtExtSramSize;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtExtFlashSize;
        private System.Windows.Forms.Button btnGetUsedCapacityUserNvm;
        private System.Windows.Forms.Button btnGetKeyIndexListUserNvm;
        private System.Windows.Forms.Button btnGetDataUserNvm;
        private System.Windows.Forms.Button btnDeleteAllDataUserNvm;
        private System.Windows.Forms.Button btnDeleteDataUserNvm;
        private System.Windows.Forms.Button btnStoreDataUserNvm;
        private System.Windows.Forms.TextBox txtUserNvmOut;
        private System.Windows.Forms.Label label46;
        /// <summary>
        /// The PictureBox only displays the Image assigned to it. It draws nothing until one is set
        /// and shows blank again when Image is null.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnImageFileOpen;
        /// <summary>
        /// An ImageList is a Component, not a Control, so it is never part of a Controls
        /// collection. Disposing the form's child controls does not reach it; it has to be disposed
        /// directly or held in components.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnSendBinFile;
        private System.Windows.Forms.ComboBox cboQrVersion;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Button btnWpDllTest;
        private System.Windows.Forms.ComboBox cboPrintAlignment;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.ComboBox cboPrintTest;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.ComboBox cboPrintDirection;
        private System.Windows.Forms.Label label50;
        /// <summary>
        /// Starts as null and stays null unless a Container is created for it. Any components
        /// placed in it are disposed together in the Dispose override.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// disposing is true when reached from the public Dispose method and false when reached
        /// from the finalizer. Only the true path may touch other managed objects, because during
        /// finalization they may already have been finalized.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Both conditions are needed. The null check covers a form that never created a
            // container, and the disposing check keeps the finalizer path away from managed
            // objects.
            if (disposing && components != null)
            {
                // Disposing the container disposes each component added to it, releasing them
                // before the form's own teardown.
                components.Dispose();
            }
            // Runs on both paths, after the container, so the Form base can release its window
            // handle and dispose the child controls in its Controls collection. Skipping it would
            // leave the native window and those controls unreleased.
            base.Dispose(disposing);
        }
    }
}
