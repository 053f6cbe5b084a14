/*
 * Builds one fixed demo receipt as a printer byte stream when the object is constructed, and keeps
 * it for later reads. The constructor passes raw command numbers, Big5-encoded text and the bar
 * code and QR code blocks from EscPOS to BinaryOut. BinaryOut flattens them, in argument order,
 * into g_bufReceiptData, and length then records the size. getBinary hands out the stored array.
 * BinaryOut is public, and the form's demo receipt uses it to assemble its own stream from mixed
 * values.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace eReceiptQuickDEMO
{
    class eReceipt
    {
        #region Global data
        /// <summary>
        /// Starts as a zero-length array and is replaced once the constructor has built the
        /// receipt.
        /// </summary>
        private byte[] g_bufReceiptData = new byte[0] { };/* Empty data */
        /// <summary>
        /// Byte count of g_bufReceiptData, set once at the end of the constructor. It does not
        /// follow later changes made through the array returned by getBinary.
        /// </summary>
        public long length = 0;
        #endregion

        /// <summary>
        /// Builds the whole receipt in a single BinaryOut call, so the order of the arguments is
        /// the order in which the printer receives the bytes. Both dates come from the clock at
        /// construction time.
        /// </summary>
        public eReceipt()
        {
            // 快速列印demo
            string tmpStringSell = @"AB112233441020523999900000145000001540987654312345678ydXZt4LAN1UHN/j1juVcRA==:**********:3:3:1:乾電池:1:105:口罩:1:210:牛奶:1:25";
            // Both strings become QR code payloads below and are encoded as UTF-8, so each
            // non-ASCII character adds several bytes to the length that the QR header declares.
            string tmpStringBuy = @"**:WPT810熱感式印表機:1:???:二維條碼若已記載完整明細資訊後，營業人可在此自行增加其他資訊";

            // EscPOS has no fields, so one instance can supply every command block for this
            // receipt.
            EscPOS eReceiptQuickDEMOEsc = new EscPOS();

            // 列印表頭字樣
            g_bufReceiptData = BinaryOut(
                27, 64, 16, 20, 1, 0, 1, 27, 2, 27, 97, 1, 28, 112, 1, 0, 27, 51, 56, 29, 33, 17,
                27, 71, 0, Encoding.GetEncoding("Big5").GetBytes("eReceipt DEMO"), 13, 10,
                27, 71, 1, Encoding.GetEncoding("Big5").GetBytes(DateTime.Now.ToShortDateString()), 13, 10,
                27, 71, 1, Encoding.GetEncoding("Big5").GetBytes("AB-12345678"), 13, 10,
                27, 97, 0, 27, 51, 0, 29, 33, 0, 27, 71, 0, Encoding.GetEncoding("Big5").GetBytes(DateTime.Now.ToShortDateString() + "  " + DateTime.Now.ToShortTimeString()), 13, 10,
                27, 71, 0, Encoding.GetEncoding("Big5").GetBytes("Serial: 9999     Subtotal: 777"), 13, 10,
                27, 71, 0, Encoding.GetEncoding("Big5").GetBytes("Seller: 12345678 Buyer: 87654321"), 13, 10,
                // 置中列印明細碼，高度64pixels，64x(127/254)/3.6 = 4.51455111456465cm
                27, 97, 1,
                27, 74, 16,
                eReceiptQuickDEMOEsc.eReceiptBarCode(Encoding.GetEncoding("Big5").GetBytes("10201AB112233449999"), 64),
                27, 74, 16,
                // 銷售明細二維條碼最高資料密度 v6，大小568pixels
                27, 97, 0,
                27, 36, 16, 0,
                eReceiptQuickDEMOEsc.eReceiptQRCode(Encoding.UTF8.GetBytes(tmpStringSell), 6),
                27, 75, 132,
                // 接續自訂格式的銷售明細二維條碼最高資料密度 v6，大小568pixels == 67.5455688623608cm
                27, 36, 250, 0,
                // 購買明細二維條碼最高資料密度 v6，大小568pixels == 67.5455688623608cm
                eReceiptQuickDEMOEsc.eReceiptQRCode(Encoding.UTF8.GetBytes(tmpStringBuy), 6),
                27, 74, 120,
                // 切紙，熱感式印表機有內建刀片可直接切離
                29, 86, 1
                );

            // Taken after the build, so callers can size their writes without reading the array.
            this.length = g_bufReceiptData.Length;
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so changes made by the caller alter this
        /// receipt's data.
        /// </summary>
        public byte[] getBinary()
        { return g_bufReceiptData; }

        /// <summary>
        /// Flattens mixed values into one byte array in argument order. Types other than Int16,
        /// Int32, char, string and byte[] are skipped, and a null element throws
        /// NullReferenceException on GetType.
        /// </summary>
        public byte[] BinaryOut(params object[] p_varData)
        {
            // A growing list is used because the total size is not known until every element has
            // been expanded.
            List<Byte> tmpList = new List<Byte>();

            foreach (object objElement in p_varData)
            {
                // Matching uses the exact runtime type name. Plain numeric literals such as 27 are
                // int in C#, so the constructor's command numbers take the Int32 path.
                switch (objElement.GetType().FullName)
                {
                    case "System.Int16":
                        {
                            // Only the low 8 bits are kept, so 300 becomes 0x2C.
                            short i = (short)objElement;
                            tmpList.Add((byte)i);
                            break;
                        }
                    case "System.Int32":
                        {
                            int i = (int)objElement;
                            // Writes the low byte first and repeats while bits remain. 27 gives
                            // the single byte 1B, and 300 (0x12C) gives 2C then 01. 0 still gives
                            // one 00 byte, because the test comes after the first write.
                            do
                            {
                                tmpList.Add((byte)i);
                                i >>= 8;    // device is Little-Endian, shift 8 bits to right
                            } while (i > 0);
                            break;
                        }
                    case "System.Char":
                        {
                            // Keeps only the low byte of a char, so '\x1B' gives 1B.
                            tmpList.Add((byte)(char)objElement);
                            break;
                        }
                    case "System.String":
                        {
                            // Each char is cast to a byte, keeping only its low 8 bits, so this
                            // path suits ASCII text. The constructor encodes text to Big5 first
                            // and passes byte[] instead.
                            string temp2 = objElement.ToString();
                            char[] chr = temp2.ToCharArray();
                            for (int i = 0; i < chr.Length; i++)
                            {
                                tmpList.Add((byte)chr[i]);
                            }
                            break;
                        }
                    case "System.Byte[]":
                        {
                            // Copied in order without change, so encoded text and EscPOS command
                            // blocks pass through as they are.
                            byte[] tmpBytes = (byte[])objElement;
                            for (int i = 0; i < tmpBytes.Length; i++)
                            {
                                tmpList.Add(tmpBytes[i]);
                            }
                            break;
                        }
                }

            }

            return tmpList.ToArray();
        }

        #region Escape Commands

        /// <summary>
        /// Uses the same header, payload and trailer layout as EscPOS.eReceiptQRCode with a forced
        /// version. In the last header group, the two bytes after 40, 107 are the payload length
        /// plus 3, low byte first: 200 bytes give 203, 0, and 300 bytes give 47, 1.
        /// </summary>
        private byte[] EscQRCode(byte[] p_bufData, short p_i16ForceVersion)
        {
            // QWR Code
            byte[] tmpQWRCodeSet = { 29, 40, 107, 3, 0, 49, 118, (byte)p_i16ForceVersion, // select QRCode Version
                29, 40, 107, 4, 0, 49, 65, 50, 0,                             // function 165: store data in buffer
                29, 40, 107, 3, 0, 49, 67, 3,                                 // block size      
                29, 40, 107, 3, 0, 49, 69, 48,                                // correction level 
                29, 40, 107, (byte)((p_bufData.Length+3) & 255), (byte)((p_bufData.Length+3) >> 8), 49, 80, 48,         // store data to internal buffer };
            };

            // prepare a transparent pad for continous printing mode
            byte[] transparentPad = { // note that the last byte must be 48, cause its a group, not setting property
                    29, 40, 107, 3, 0, 49, 81, 48
            };

            // combine command block (QRCodeBeginCmd, QRCode Binary, QRCodeEndCmd)
            byte[] combinedCmdBlock = new byte[tmpQWRCodeSet.Length + p_bufData.Length + transparentPad.Length];
            // The three parts sit back to back, and each offset is the sum of the lengths already
            // written.
            tmpQWRCodeSet.CopyTo(combinedCmdBlock, 0);
            p_bufData.CopyTo(combinedCmdBlock, tmpQWRCodeSet.Length);
            transparentPad.CopyTo(combinedCmdBlock, tmpQWRCodeSet.Length + p_bufData.Length);

            return combinedCmdBlock;
        }


        #endregion
    }
}
