using System;
using System.Windows.Forms;
using System.Net.Sockets;

/// <summary>
///  Star printer相关命令
/// </summary>

public class StarCom
{
    public const string InitPrinter = "\x1b\x40";

    /// <summary>
    /// Asb设定
    /// </summary>
    public const string DleEot1 = "";
    public const string DleEot2 = "";
    public const string DleEot3 = "";
    public const string DleEot4 = "";
    public const string DleEot5 = "";
    public const string DleEot6 = "";

    /// <summary>
    /// ESC/POS 命令
    /// </summary>
    public const string AsbOn = "\x1d\x61\x0f";
    public const string AsbOff = "\x1d\x61\x00";

    /// <summary>
    /// 状态传输
    /// [功能] 传输打印机状态
    /// </summary>
    public const string TransmitPaperStatus = "\x1d\x72\x01";    // 传输纸张传感器状态
    public const string TransmitDrawerStatus = "\x1d\x72\x02";   // 传输开钱箱状态

    /// <summary>
    /// 切纸命令
    /// </summary>
    public const string FullCut = "\x1d\x56\x30";
    public const string PartialCut1 = "\x1d\x56\x31";
    public const string PartialCut2 = "\x1d\x56\x32";
    public const string FeedFullCut = "\x1d\x56\x41\x00";
    public const string FeedPartialCut1 = "\x1d\x56\x42\x00";
    public const string FeedPartialCut2 = "\x1d\x56\x43\x00";

    /// <summary>
    /// 开钱箱命令
    /// </summary>
    public const string DrawOut1 = "\x1b\x70\x30\x30\x30";
    public const string DrawOut2 = "\x1b\x70\x31\x30\x30";

    /// <summary>
    /// 页代码选择
    /// PC: 本地PC的代码页，Bartenderheader配置中已经固定，无需传输
    /// Com：打印机EERPOM字库对应的编码代码，每次打印本地数据自动传递
    /// </summary>
    public const string SelectCodePageCom = "\x1b\x1d\x74\x00";  //  CM 437  
    public const string SelectCodePagePc862 = "\x1b\x1d\x74\x0d"; //  PC 862 CMD编码(Is16Bit)(CodePageData= "1B7400")

    /// <summary>
    /// 国别代码选择 [功能] 国别代码选择
    /// NSCom：打印机EERPOM字库对应的编码代码，每次打印本地数据自动传递
    /// </summary>
    public const string SelectNsCom = "\x1b\x52\x00";    // 中国代码

    /// <summary>
    /// 码页自定义 V = 1时 2Byte指定数据字符 中文 1B257F020000 = 27
    /// </summary>
    public const string CodePageData = "";

    /// <summary>
    /// 2/3/4 21行不可设置，1byte指定
    /// W1 H1  0x00- 0x07
    /// W8 H8  0x00- 0x77
    /// W2 H2以及 W1 H2除了21行不能设置，其余都可使用
    /// W3 H3以及3以上，存在打印界面显示问题
    /// </summary>
    public const string SelectGlobalFontW1H1   = "\x1d\x21\x00"; //无效11801,14800
    public const string SelectGlobalFontW1H2   = "\x1d\x21\x01"; //仅14800有效
    public const string SelectGlobalFontW1H3   = "\x1d\x21\x02"; //11801 无效
    public const string SelectGlobalFontW1H4   = "\x1d\x21\x03";
    public const string SelectGlobalFontW1H5   = "\x1d\x21\x04";
    public const string SelectGlobalFontW1H6   = "\x1d\x21\x05";
    public const string SelectGlobalFontW1H7   = "\x1d\x21\x06";
    public const string SelectGlobalFontW1H8   = "\x1d\x21\x07";
    public const string SelectGlobalFontW2H2   = "\x1d\x21\x11";
    public const string SelectGlobalFontW2H1   = "\x1d\x21\x10";
    public const string SelectGlobalFontW3H3   = "\x1d\x21\x22";
    public const string SelectGlobalFontW4H4   = "\x1d\x21\x33";
    public const string SelectGlobalFontW5H5   = "\x1d\x21\x44";
    public const string SelectGlobalFontW6H6   = "\x1d\x21\x55";
    public const string SelectGlobalFontW8H8   = "\x1d\x21\x77";

    /// <summary>
    ///ASCII 字体属性设定 1Byte指定[功能] 
    /// </summary>
    public const String AsciiPrintModeCom = "\x1b\x21\x00";

    /// <summary>
    /// 字模选择命令
    /// </summary>
    public const String AsciiFontSelectCom = "\x1b\x4d\x00"; //Select font A (normal)

    /// <summary>
    /// 选择字体 ASCII 
    /// </summary>
    public const string SelectFontB2       = "\x1b\x4d\x01";
    public const string SelectFontA_NormalSize   = "\x1b\x21\x00";
    public const string SelectFontA_DoubleHigh   = "\x1b\x21\x10";
    public const string SelectFontA_DoubleWidth  = "\x1b\x21\x20";
    public const string SelectFontA_Quadruple    = "\x1b\x21\x30";
    public const string SelectFontB_NormalSize  = "\x1b\x21\x01";
    public const string SelectFontB_DoubleHigh  = "\x1b\x21\x11";
    public const string SelectFontB_DoubleWidth = "\x1b\x21\x21";
    public const string SelectFontB_Quadruple   = "\x1b\x21\x31";
   
    /// <summary>
    /// 强调模式
    /// </summary>
    public const string SelectEmphasizeMode = "\x1b\x45\x01";
    public const string CancelEmphasizeMode = "\x1b\x45\x00";

    /// <summary>
    ///字体倍、重叠(CAUTION:FontA&width:2consumes 12 dots,FontA&width:3consumes 18 dots.)
    /// </summary>
    public static byte AsciiPrintMode = 0x00;

    /* ESC Character commands ---------------------------------------------------*/
    public const string SelectDoubleStrike = "\x1b\x47\x01"; //Set double strike
    public const string CancelDoubleStrike = "\x1b\x47\x00"; //Cancel double strike(already set)

    public const string SelectBwReverse = "\x1d\x42\x01";    //Select black/white reverse printing
    public const string CancelBwReverse = "\x1d\x42\x00";    //Cancel black/white reverse printing(already set)

    public const string SelectUpsideDown = "\x0d\x1b\x7b\x01";   //Select upside down printing
    public const string CancelUpsideDown = "\x0d\x1b\x7b\x00";    //Cancel upside down printing(already set)

    public const string CancelAsciiUnderLine = "\x1b\x2d\x00"; //Cancel underline(volume:1dot)->enable
    public const string SelectAscii1DotUnderLine = "\x1b\x2d\x01"; //Select underline(volume:1dot)
    public const string SelectAscii2DotUnderLine = "\x1b\x2d\x02"; //Select underline(volume:2dot)

    public const string CancelCharRotate = "\x1b\x56\x30";   //Cancel character rote-->need
    public const string SelectCharRotateRight = "\x1b\x56\x31";   //Select character rotation(right 90)
    public const string SelectCharRotateLeft = "\x1b\x56\x32";   //Select character rotation(left 90)

    /// <summary>
    /// Select Kanji print
    /// </summary>
    /// 
    public const string KanjiEnable = "\x1c\x26"; //Select kanji charactor mode
    public const string KanjiDisable = "\x1c\x2e"; //Cancel kanji charactor mode

    public static byte KanjiPrintMode = 0x00;
    public const string KanjiPrintModeCom = "\x1c\x21\x00";

    public const string KanjiUnderLineCom = "\x1c\x2d\x00"; //0x1c,0x2d,volume,on/off
    public static byte KanjiLeftSpace = 0;                     //left space of character
    public static byte KanjiRightSpace = 0;                     //right space of character
    public const string KanjiCodeSystemCom = "\x1c\x43\x00"; //0x1c,0x43,code_system,on/off
    public const string KanjiSpaceCom = "\x1c\x53\x00\x00"; //0x1c,0x53,-,left_space,right_space,(left_space:0x00-0xff),(right_space:0x00-0xff)
    public const string KanjiQuadrupleCom = "\x1c\x57\x00"; //0x1c,0x57,on/off

    /// <summary>
    ///Alignment - Select justification
    /// </summary>
    /// 
    public const string SelectAlignLeft = "\x1b\x61\x30";
    public const string SelectAlignCenter = "\x1b\x61\x31";
    public const string SelectAlignRight = "\x1b\x61\x32";

    /// <summary>
    /// 下载图形载入打印 
    /// 及 
    /// 存储图形载入打印 
    /// </summary>
    /// 
    public const string DlImageDefine = "\x1d\x2a\x78\x79"; //Define downloaded bit image. x=width, y=height
    public const string DlImagePrintNormal = "\x1d\x2f\x30";     //Print normal size(standard) bit image
    public const string DlImagePrintDoubleWidth = "\x1d\x2f\x31";     //Print double width bit image
    public const string DlImagePrintDoubleHeight = "\x1d\x2f\x32";     //Print double height bit image
    public const string DlImagePrintQuadruple = "\x1d\x2f\x33";     //Print quadruple size(double width and height) bit image

    public const string NvImageErase = "\x1c\x71\x00";       //Erase all NV(nonvolatile)bit image
    public const string NvImageDefine = "\x1c\x71\x6e";  //Define printing NV(nonvolatile)bit image (n=0x30-0x5f, m=1, x=1-TRCom, y=1-72)
    public const string NvImagePrint = "\x1c\x70\x01\x30";      //
    public const string NvImagePrintNormal = "\x1c\x70\x01\x30";      //Print normal size(standard)NV bit image(n=0x30-0x5f, m=1)
    public const string NvImagePrintDoubleWidth = "\x1c\x70\x01\x31";      //Print double width NV bit image(n=0x30-0x5f, m=1)
    public const string NvImagePrintDoubleHeight = "\x1c\x70\x01\x32";      //Print double height NV bit image(n=0x30-0x5f, m=1)
    public const string NvImagePrintQuadruple = "\x1c\x70\x01\x33";      //Print quadruple size(double width and height) NV bit image(n=0x30-0x5f, m=1)

    /// <summary>
    /// 扩展命令
    /// 面板开关
    /// </summary>
    /// 
    public const string PanelEnable = "\x1b\x63\x35\x30"; //Valid panel switches(LF/"FEED" and "ERROR" switches)
    public const string PanelDisable = "\x1b\x63\x35\x31"; //Invalid panel switches(LF/"FEED" and "ERROR" switches)

    /// <summary>
    ///  条码设定
    /// </summary>
    public const string SelectBarCodeWidth = "\x1d\x77\x30"; // [说明] 设定条码宽度 n=2 ~ 6
    public const string SelectBarCodeHigh = "\x1d\x68\x30"; // [说明] 设定条码高度1 n = 1~255

    /// <summary>
    /// [功能] 设定标准 1D条码中的 HRI 字符列印与否
    /// [画面打印]  条码中的编号   n=48,49,50,51
    /// </summary>
    public const string SelectHriNotPrinted = "\x1d\x48\x30";
    public const string SelectHriAboveBarCode = "\x1d\x48\x31";
    public const string SelectHriBelowBarCode = "\x1d\x48\x32";
    public const string SelectHriAboveAndBelowBarCode = "\x1d\x48\x33";

    /// <summary>
    /// [功能] 设定标准 1D条码中的 HRI 字符字型
    /// </summary>
    public const string SelectBarCodeHriFontA = "\x1d\x66\x30";
    public const string SelectBarCodeHriFontB = "\x1d\x66\x31"; // [说明] 设定字型B (n=1)

    //① CODE128 （2si/有问题）  NO. + CODE-C
    public const string BarCode128SampleA = "\x1d\x6b\x49\x0a\x7b\x41\x43\x4f\x44\x45\x31\x32\x38\x41"; // [条码资料编码] 签收码
    public const string BarCode128SampleB = "\x1d\x6b\x49\x0a\x7b\x42\x43\x6f\x64\x65\x31\x32\x38\x42";    // [条码资料编码] 签收码
    public const string BarCode128SampleC = "\x1d\x6b\x49\x07\x7b\x43\x0c\x22\x38\x4e\x5a"; // [条码资料编码] "CODE128A"全部为 1, SX
    public const string BarCode128Sample1 = "\x1d\x6b\x49\x0a\x7b\x42\x4e\x6f\x2e\x7b\x43\x0c\x22\x38"; // [条码资料编码] 签收码

    //② Code 93 
    public const string BarCode93Sample1 = "\x1d\x6b\x48\x07\x43\x6f\x64\x65\x0d\x39\x33"; // [条码资料编码] 签收码

    //用户自定义
    /// <summary>
    /// 必须先使能
    /// </summary>
    public const string EnableUserDefinedCharSet = "\x1b\x25\x31";
    public const string DisableUserDefinedCharSet = "\x1b\x25\x30";

    /// <summary>
    /// 则使用原本的定义
    /// </summary>
    public const string CancelUserDefinedChar = "\x1b\x3f\x30";

    /// <summary>
    /// QRCode
    /// 注意数据长度大于8191时无法保存(code长度 + data长度 + 9 <=cl – 3)
    /// </summary>
    public const string QrModel1Select = "\x1d\x28\x6b\x04\x00\x31\x41\x31\x00";
    public const string QrModel2Select = "\x1d\x28\x6b\x04\x00\x31\x41\x32\x00"; // [功能] 自订尺寸设定(model 2)

    public const string QrDotSizeSelect = "\x1d\x28\x6b\x03\x00\x31\x43\x00"; //n = 1~16
    public const string QrErrorCorrectionLevelSelect = "\x1d\x28\x6b\x03\x00\x31\x45\x00"; //L>M>Q>H = 48,49(30m),50,51
    public const string QrDataStore = "\x1d\x28\x6b\x03\x00\x31\x50\x30"; // [功能] 存取资料
    public const string QrDataPrint = "\x1d\x28\x6b\x03\x00\x31\x51\x30"; // [功能] 列印存储在打印机缓冲区的符号数据
    public const string QrInfoRead = "\x1d\x28\x6b\x03\x00\x31\x52\x30"; // [功能] 查询打印机中的打印信息函数


    /// <summary>
    /// 页模式
    /// </summary>
    public const string SelectPageMode = "\x1b\x4c";            // [功能] 选择Page Mode
    public const string SelectStdMode = "\x1b\x53";             // [功能] 选择回Standard Mode

    public const string SelectPageDirectionA = "\x1b\x54\x30";  // [功能] Page Mode文字打印方向设定 （左下）
    public const string SelectPageDirectionB = "\x1b\x54\x31";  // [功能] Page Mode文字打印方向设定（左上）
    public const string SelectPageDirectionC = "\x1b\x54\x32";  // [功能] Page Mode文字打印方向设定（右上）
    public const string SelectPageDirectionD = "\x1b\x54\x33";  // [功能] Page Mode文字打印方向设定（右下）

    public const string SelectPageArea = "\x1b\x57\x00\x00\x00\x00\x00\x02\x7e\x06"; // [功能]设定打印范围 (战区：54*89 x 0.125 = 6748 * 10 = 67481 dot(mm))
    
    public const string PagePrint = "\x1b\x0c";                 // [功能] 列印并清除资料(Page mode)
    public const string PagePrintReturnStd = "\x0c";            // [功能] 进行列印，然后清除页资料。换到标准模式。

    


    /// <summary>
    /// 打印速度
    /// </summary>
    public const string SelectPrintSpeed = "\x1d\x28\x4b\x02\x00\x32\x6d"; // fn 50 斜线打印速度 **NG** ##

    public const string DspDtrMark = "\x1f\x76\x31";
    public const string DspDtrSpace = "\x1f\x76\x30";

    public static byte NsSelect = 0;
    public static byte CodePageSelect = 0;

    public static void AsciiFontBEnable()
    {
        AsciiPrintMode |= 1;
    }

    public static void AsciiFontAEnable()
    {
        AsciiPrintMode &= 254;
    }

    public static void AsciiEmphasizedEnable()
    {
        AsciiPrintMode |= 8;
    }

    public static void AsciiEmphasizedDisable()
    {
        AsciiPrintMode &= 247;
    }

    public static void AsciiDoubleHighEnable()
    {
        AsciiPrintMode |= 16;
    }

    public static void AsciiDoubleHighDisable()
    {
        AsciiPrintMode &= 239;
    }

    public static void AsciiDoubleWidthEnable()
    {
        AsciiPrintMode |= 32;
    }

    public static void AsciiDoubleWidthDisable()
    {
        AsciiPrintMode &= 223;
    }

    public static void AsciiUnderlineEnable()
    {
        AsciiPrintMode |= 128;
    }

    public static void AsciiUnderlineDisable()
    {
        AsciiPrintMode &= 127;
    }

    public static void KanjiDoubleWidthEnable()
    {
        KanjiPrintMode |= 4;
    }

    public static void KanjiDoubleWidthDisable()
    {
        KanjiPrintMode &= 251;
    }

    public static void KanjiDoubleHighEnable()
    {
        KanjiPrintMode |= 8;
    }

    public static void KanjiDoubleHighDisable()
    {
        KanjiPrintMode &= 247;
    }

    public static void KanjiUnderlineEnable()
    {
        KanjiPrintMode |= 128;
    }

    public static void KanjiUnderlineDisable()
    {
        KanjiPrintMode &= 127;
    }

    public static byte[] ReadPrinterModelId = { 0x1D, 0x49, 0x01 };//GS I n, where n = 1 (0x01)
    public static byte[] ReadTypeId = { 0x1D, 0x49, 0x02 };//GS I n, where n = 2 (0x02)
    public static byte[] ReadRomId = { 0x1D, 0x49, 0x03 };//GS I n, where n = 3 (0x03)
    public static byte[] ReadFirmwareVersion = { 0x1D, 0x49, 0x41 };//GS I n, where n = 65 (0x41 = A)
    public static byte[] ReadManufacturer = { 0x1D, 0x49, 0x42 };//GS I n, where n = 66 (0x42 = B)
    public static byte[] ReadPrinterName = { 0x1D, 0x49, 0x43 };//GS I n, where n = 67 (0x43 = C)
    public static byte[] ReadSerialNumber = { 0x1D, 0x49, 0x44 };//GS I n, where n = 68 (0x44 = D)
    public static byte[] ReadKanjiFontId = { 0x1D, 0x49, 0x45 };//GS I n, where n = 69 (0x45 = E)

    public static byte[] SelectBarCodeHriPosition = { 0x1D, 0x48, 0x00 };
    public static byte[] SelectBarCodeHriFont = { 0x1D, 0x66, 0x00 };

    public static byte[] ExecuteHexDumpTest = { 0x1D, 0x28, 0x41, 0x02, 0x00, 0x01, 0x01 };
    public static byte[] ExecuteSelfTest = { 0x1D, 0x28, 0x41, 0x02, 0x00, 0x01, 0x02 };

    public static byte[] TripOdo_nLinePaperFeed = { 0x1D, 0x67, 0x32, 0x00, 0x94, 0x00 };
    public static byte[] TripOdo_nStrobThermalHead = { 0x1D, 0x67, 0x32, 0x00, 0x95, 0x00 };
    public static byte[] TripOdo_nCuts = { 0x1D, 0x67, 0x32, 0x00, 0xB2, 0x00 };
    public static byte[] TripOdo_nHours = { 0x1D, 0x67, 0x32, 0x00, 0xC6, 0x00 };
    public static byte[] TripOdo_Cover = { 0x1D, 0x67, 0x32, 0x00, 0xF0, 0x00 };
    public static byte[] TripSegmentIndex = { 0x1D, 0x67, 0x32, 0x00, 0xFA, 0x00 };

    public static byte[] TripA_nLinePaperFeed = { 0x1D, 0x67, 0x32, 0x00, 0x14, 0x00 };
    public static byte[] TripA_nStrobThermalHead = { 0x1D, 0x67, 0x32, 0x00, 0x15, 0x00 };
    public static byte[] TripA_nCuts = { 0x1D, 0x67, 0x32, 0x00, 0x32, 0x00 };
    public static byte[] TripA_nHours = { 0x1D, 0x67, 0x32, 0x00, 0x46, 0x00 };
    public static byte[] TripA_Cover = { 0x1D, 0x67, 0x32, 0x00, 0x78, 0x00 };

    public static byte[] ClrTripA_nLinePaperFeed = { 0x1D, 0x67, 0x30, 0x00, 0x14, 0x00 };
    public static byte[] ClrTripA_nStrobThermalHead = { 0x1D, 0x67, 0x30, 0x00, 0x15, 0x00 };
    public static byte[] ClrTripA_nCuts = { 0x1D, 0x67, 0x30, 0x00, 0x32, 0x00 };
    public static byte[] ClrTripA_nHours = { 0x1D, 0x67, 0x30, 0x00, 0x46, 0x00 };
    public static byte[] ClrTripA_Cover = { 0x1D, 0x67, 0x30, 0x00, 0x78, 0x00 };

    public static byte[] TripfSave = { 0x1D, 0x67, 0x53, 0x00, 0x14, 0x00 };

    public static byte[] DspInit = { 0x1B, 0x40 };
    public static byte[] DspClearPage = { 0x0C };
    public static byte[] DspClearCursorLine = { 0x18 };

    public static byte[] CursorOn = { 0x1F, 0x43, 0x31 };
    public static byte[] CursorOff = { 0x1F, 0x43, 0x30 };
    public static byte[] CursorRight = { 0x09 };
    public static byte[] CursorLeft = { 0x08 };
    public static byte[] CursorUp = { 0x1F, 0x0a };
    public static byte[] CursorDown = { 0x0a };
    public static byte[] CursorRightMost = { 0x1F, 0x0D };
    public static byte[] CursorLeftMost = { 0x0D };
    public static byte[] CursorHome = { 0x0B };
    public static byte[] CursorRightHome = { 0x0B, 0x1F, 0x0D };
    public static byte[] CursorBottom = { 0x1F, 0x42 };
    public static byte[] CursorLeftBottom = { 0x1F, 0x42, 0x0D };
    public static byte[] CursorGoto = { 0x1F, 0x24, 0x0a, 0x02 };

    /* カーソルの移動 */
    public static byte[] DspMode_OverWrite = { 0x1F, 0x01 };
    public static byte[] DspMode_VerticalScroll = { 0x1F, 0x02 };
    public static byte[] DspMode_HorizontalScroll = { 0x1F, 0x03 };

    /* ８文歭表美 */
    public static byte[] DspPageBlink = { 0x1F, 0x45, 0x0a };
    public static byte[] DspBrightness = { 0x1F, 0x58, 0x04 };
    public static byte[] DspCurrentWindowMode_256x64 = { 0x1F, 0x28, 0x44, 0x04, 0x00, 0x03, 0x41, 0x01, 0x02 };
    public static byte[] DspCurrentWindowMode_32x4 = { 0x1F, 0x28, 0x44, 0x04, 0x00, 0x03, 0x61, 0x01, 0x02 };
    public static byte[] DspCurrentWindowMode_42x8 = { 0x1F, 0x28, 0x44, 0x04, 0x00, 0x03, 0x62, 0x01, 0x02 };
    public static byte[] DspCurrentWindowMode_32x3 = { 0x1F, 0x28, 0x44, 0x04, 0x00, 0x03, 0x63, 0x01, 0x02 };
    public static byte[] DspCurrentWindowMode_32x2 = { 0x1F, 0x28, 0x44, 0x04, 0x00, 0x03, 0x64, 0x01, 0x02 };
    public static byte[] DspCurrentWindowMode_20x2 = { 0x1F, 0x28, 0x44, 0x04, 0x00, 0x03, 0x65, 0x01, 0x02 };
    public static byte[] DspSetTime = { 0x1F, 0x54, 0x00, 0x00 };
    public static byte[] DspTime = { 0x1F, 0x55 };

    /* コマンド扩张 */
    public static byte[] DspCharSize = { 0x1F, 0x28, 0x47, 0x03, 0x00, 0x20, 0x01, 0x01 };
    public static byte[] DspCharHighlight = { 0x1F, 0x28, 0x47, 0x02, 0x00, 0x21, 0x01 };
    public static byte[] DspCharReverse = { 0x1F, 0x28, 0x47, 0x02, 0x00, 0x22, 0x01 };
    public static byte[] DspCharFontB = { 0x1F, 0x28, 0x47, 0x02, 0x00, 0x40, 0x00 };
    public static byte[] DspKanjiSelect = { 0x1F, 0x28, 0x47, 0x02, 0x00, 0x60, 0x01 };
    public static byte[] DspKanjiCodeSystem = { 0x1F, 0x28, 0x47, 0x02, 0x00, 0x61, 0x01 };
    public static byte[] DspUsDefineWindow = { 0x1F, 0x28, 0x44, 0x0D, 0x00, 0x01, 0x6C, 0x6D, 0x74, 0x02, 0x78, 0x01, 0x79, 0x01, 0x78, 0x02, 0x79, 0x02 };
    public static byte[] DspUsDeleteWindow = { 0x1F, 0x28, 0x44, 0x02, 0x00, 0x02, 0x6C };
    public static byte[] DspUsDefineCurrentWindowDspMode = { 0x1F, 0x28, 0x44, 0x04, 0x00, 0x03, 0x6D, 0x74, 0x02 };
    public static byte[] DspUsDefineWindowSelectWno = { 0x1f, 0x28, 0x44, 0x03, 0x00, 0x04, 0x6e, 0x6d };

}
