/*
 * Checks the flash-image builders in Jack against small files written to a temporary folder. HEX
 * records and ASM directives must place bytes in FlashBuf at their addresses, PeakAddr must be one
 * past the last byte written, and untouched bytes must stay FF. Also checks the CRC-16 and
 * hex-text helpers and the StarCom print-mode bit fields, which are static and so are zeroed
 * before use.
 */
using System.IO;
using System.Text;
using Xunit;

// L6 flash images from HEX and ASM files, L9 print-mode bytes.
public class FlashImageTests
{
    /// <summary>
    /// Taken once per class instance, and xUnit builds a new instance for each test.
    /// </summary>
    readonly string dir = Stubs.TempDir();

    string WriteFile(string name, string text)
    {
        string path = Path.Combine(dir, name);
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void HexFileFillsFlashBufFromItsExtendedAddress()
    {
        // Record type 04 sets the upper address to 0x0001, so the data record at offset 0x0010
        // lands at 0x10010; the 01 end record stops reading before the last line.
        string hex = WriteFile("image.hex",
            ":020000040001F9\n" +
            ":040010001122334442\n" +
            ":00000001FF\n" +
            ":040020005566778822\n");

        Assert.True(Jack.CheckHexFileFormat(hex));
        Assert.True(Jack.ConvertHexFileToBin(hex));

        Assert.Equal(new byte[] { 0x11, 0x22, 0x33, 0x44 }, Slice(Jack.FlashBuf, 0x10010, 4));
        // 0x10010 plus the 4 data bytes gives 0x10014.
        Assert.Equal(0x10014, Jack.PeakAddr);
        // The record after the end record is not read.
        Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }, Slice(Jack.FlashBuf, 0x10020, 4));
        // Byte 0x10 lies below the extended base, so it still shows the FF fill.
        Assert.Equal(0xFF, Jack.FlashBuf[0x10]);
    }

    [Fact]
    public void HexRecordWithBadChecksumFailsTheFormatCheck()
    {
        // The same data record as above, with its checksum byte changed from 42 to 43, so both
        // format checks must refuse it.
        string hex = WriteFile("bad.hex", ":040010001122334443\n:00000001FF\n");
        Assert.False(Jack.CheckHexFileFormat(hex));
        Assert.False(PicBootCheck(hex));
    }

    static bool PicBootCheck(string path)
    {
        // The PicBoot check takes a label argument; a new label that is not on any form is enough
        // here.
        return PicBoot.CheckPicBootHexFileFormat(path, new System.Windows.Forms.ToolStripLabel());
    }

    [Fact]
    public void AsmFileFillsFlashBufWithOrgDbAndInclude()
    {
        // Hex literals appear in both the trailing-H and the 0X form, and text after a semicolon
        // is a comment.
        WriteFile("PART.INC", "DB 0AAH,0XBB ; two more\n");
        string asm = WriteFile("main.asm",
            "ORG 100H\n" +
            "DB 12H,0X34,56,\"AB\"\n" +
            ".INCLUDE PART.INC\n" +
            "DB 1\n");

        Jack.InitFlashBuffer();
        Assert.True(Jack.ConvertAsmFileToBin(asm, 0));

        // ORG 100H sets the start to 0x100; 56 is decimal, "AB" gives one byte per character, and
        // the included bytes come before the final DB 1, eight bytes in all.
        Assert.Equal(new byte[] { 0x12, 0x34, 56, (byte)'A', (byte)'B', 0xAA, 0xBB, 1 }, Slice(Jack.FlashBuf, 0x100, 8));
        // 0x100 plus 8 bytes gives 0x108.
        Assert.Equal(0x108, Jack.PeakAddr);
        Assert.Equal(0xFF, Jack.FlashBuf[0xFF]);

        // Labels before ORG and DB, lower case, and a quoted h: text is stored as written.
        string labeled = WriteFile("labeled.asm", "start: org 200h\nmsg: db \"hi\",0x0a,1fh\n");
        // An empty list of closed message boxes means the labels and lower-case directives raised
        // no error box.
        Assert.Empty(Stubs.ClosingMessageBoxes(() => Assert.True(Jack.ConvertAsmFileToBin(labeled, 0))));
        Assert.Equal(new byte[] { (byte)'h', (byte)'i', 0x0A, 0x1F }, Slice(Jack.FlashBuf, 0x200, 4));
    }

    [Fact]
    public void Crc16AndHexTextConversions()
    {
        byte[] data = Encoding.ASCII.GetBytes("123456789");
        // Modbus CRC-16 of the data followed by one zero byte.
        Assert.Equal(0xD60A, Jack.CRC16(data, 0, data.Length));
        // Offset 2 skips "xx" and the count stops before "yy", so the same CRC comes out.
        Assert.Equal(0xD60A, Jack.CRC16(Encoding.ASCII.GetBytes("xx123456789yy"), 2, data.Length));
        // Each byte becomes two upper-case hex digits, an H and a space, and the space also
        // follows the last byte.
        Assert.Equal("12H ABH ", Jack.ByteArrayToHexString(new byte[] { 0x12, 0xAB }));
        Assert.Equal(new byte[] { 0x12, 0xAB }, Jack.HexStringToByteArray("12 ab"));
        Assert.Equal("OK", Jack.ByteArrayToTextString(new byte[] { 0x4F, 0x4B }));
    }

    [Fact]
    public void PrintModeBitsFollowEnableAndDisable()
    {
        StarCom.AsciiPrintMode = 0;
        StarCom.AsciiFontBEnable();
        StarCom.AsciiEmphasizedEnable();
        StarCom.AsciiDoubleHighEnable();
        StarCom.AsciiDoubleWidthEnable();
        StarCom.AsciiUnderlineEnable();
        // 0xB9 is the OR of the bits set by the five enables; selecting font A and the four
        // disables bring it back to zero.
        Assert.Equal(0xB9, StarCom.AsciiPrintMode);
        StarCom.AsciiFontAEnable();
        StarCom.AsciiEmphasizedDisable();
        StarCom.AsciiDoubleHighDisable();
        StarCom.AsciiDoubleWidthDisable();
        StarCom.AsciiUnderlineDisable();
        Assert.Equal(0, StarCom.AsciiPrintMode);

        StarCom.KanjiPrintMode = 0;
        StarCom.KanjiDoubleWidthEnable();
        StarCom.KanjiDoubleHighEnable();
        StarCom.KanjiUnderlineEnable();
        Assert.Equal(0x8C, StarCom.KanjiPrintMode);
        StarCom.KanjiDoubleWidthDisable();
        StarCom.KanjiDoubleHighDisable();
        StarCom.KanjiUnderlineDisable();
        Assert.Equal(0, StarCom.KanjiPrintMode);
    }

    /// <summary>
    /// Takes a long start offset so that flash addresses such as 0x10010 can be passed directly.
    /// </summary>
    static byte[] Slice(byte[] buf, long start, int count)
    {
        byte[] part = new byte[count];
        System.Array.Copy(buf, start, part, 0, count);
        return part;
    }
}
