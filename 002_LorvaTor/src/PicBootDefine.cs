public partial class PicBoot
{
    public static long FlashProgBase = 0x9D008000;           // PIC32MZ Flash Program Address


    /// <summary>
    /// The hex-file address that gDataBfr index 0 stands for; ConvertPicBootHexFile subtracts it.
    /// </summary>
    public static long HexGenFlashProgBase = 0x1D008000;
    public static int  fgHexFile=0;
    public static bool gLink=false;
    public static bool gVerifyOk=false;
    public static bool gMakeCheckSum=false;
    public static long gPeakAddr=0;
    public static byte gDeviceID=0;               
    public static string gModelName=null;

    /// <summary>
    /// Set by GetPicBootDeviceId; larger images are refused.
    /// </summary>
    public static long gDevicePFMSz=0;
    
    public static int  gProgressMax=0;
    public static int  gProgressMin=0;
    public static int  gProgressValue=0;

    /// <summary>
    /// Flash image, 0xFF where the hex file gives no data.
    /// </summary>
    public static byte[]  gDataBfr = new byte[2250000];

}
