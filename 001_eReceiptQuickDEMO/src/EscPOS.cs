using System;
using System.Collections.Generic;

namespace eReceiptQuickDEMO
{
    /// <summary>
    /// Stateless builders; each call returns a new command array, so callers may change or reuse
    /// the result.
    /// </summary>
    class EscPOS
    {
        public byte[] Initialize()
        {
            return new byte[] { 0x1B, 0x40 };
        }

        public byte[] PageMode(bool Param)
        {
            // true gives 1B 02 and false gives 1B 03.
            return Param ? new byte[] { 0x1B, 0x02 } : new byte[] { 0x1B, 0x03 };
        }

        public byte[] Align(byte Param)
        {
            // Param must be 0, 1 or 2, matching the left, centre and right note.
            return new byte[] { 0x1B, 0x61, Param };//左0 , 置中1 , 右2
        }

        public byte[] CutPartial()
        {
            return new byte[] { 0x1b, 0x6D };
        }

        public byte[] CutFull()
        {
            return new byte[] { 0x1B, 0x69 };
        }

        public byte[] EmphasizedMode(bool Param)
        {
            return new byte[] { 0x1B, 0x47, Param ? (byte)1 : (byte)0 };
        }

        public byte[] LineSpacing(byte Param)
        {
            return new byte[] { 0x1B, 0x33, Param };
        }

        public byte[] FeedLine(byte Param)
        {
            return new byte[] { 0x1B, 0x64, Param };
        }

        public byte[] FeedDot(byte Param)
        {
            return new byte[] { 0x1B, 0x4A, Param };
        }

        public byte[] FeedDotBack(byte Param)
        {
            return new byte[] { 0x1B, 0x4b, Param };
        }

        public byte[] CrLf()
        {
            return new byte[] { 0x0D, 0x0A };
        }

        public byte[] FontSize(byte Width, byte Height)
        {
            // Width goes in the high nibble and height in the low one; for example, FontSize(1, 1)
            // gives 0x11. Values above 15 spill into the other nibble.
            return new byte[] { 0x1D, 0x21, (byte)((Width << 4) | Height) };
        }

        public byte[] PrintNV(byte Param)
        {
            // The trailing 0 is part of the command and is always sent.
            return new byte[] { 0x1C, 0x70, Param, 0 };
        }

        public Byte[] StatusRealTime()
        {
            // Four real-time status requests, DLE EOT with n from 1 to 4, sent back to back.
            return new Byte[] { 0x10, 0x04, 0x01, 0x10, 0x04, 0x02, 0x10, 0x04, 0x03, 0x10, 0x04, 0x04 };
        }

        #region 一維條碼命令
        /// <summary>
        /// 視需要設定一維條碼線列高度DFLT:162pixcels since 90mm width printhead = 203.2 pixcels/25.4mm
        /// </summary>
        public byte[] eReceiptBarCode(byte[] p_bufData, int p_intHeight)
        {
            // eReceipt bar code commands
            byte[] eRBarCodeBeginCmd = {
                                    0x1D, 0x48, 0x30, // SET HRI characteristics to Printer
                                    0x1D, 0x66, 0, // SET HRI font to StdFnt
                                    0x1D, 0x77, 1, // SET bar code width
                                    0x1D, 0x68, (byte)p_intHeight, // SET bar code height
                                    0x1D, 0x6B, 0x45, (byte)p_bufData.Length // CODE39
                                    };

            // embed 1D barcode into eReceipt
            byte[] eRBarCode = new byte[eRBarCodeBeginCmd.Length + p_bufData.Length];
            // The header must come first, because its last byte gives the length of the data
            // copied after it.
            eRBarCodeBeginCmd.CopyTo(eRBarCode, 0);
            p_bufData.CopyTo(eRBarCode, eRBarCodeBeginCmd.Length);
            return eRBarCode;
        }
        #endregion

        #region 二維條碼命令
        /// <summary>
        /// 計算二維條碼線寬度、明細條碼數量及資料長度參數
        /// 自動
        /// </summary>
        public byte[] eReceiptQRCode(byte[] p_bufData)
        {
            // QWR Code
            byte[] tmpQWRCodeSet = { 29, 40, 107, 4, 0, 49, 65, 50, 0,                             // function 165: store data in buffer
                29, 40, 107, 3, 0, 49, 67, 3,                                 // block size      
                29, 40, 107, 3, 0, 49, 69, 48,                                // correction level 
                29, 40, 107, (byte)((p_bufData.Length+3) & 255), (byte)((p_bufData.Length+3) >> 8), 49, 80, 48         // store data to internal buffer };
            };

            // prepare a transparent pad for continous printing mode
            byte[] transparentPad = { // note that the last byte must be 48, cause its a group, not setting property
                    29, 40, 107, 3, 0, 49, 81, 48
            };

            // combine command block (QRCodeBeginCmd, QRCode Binary, QRCodeEndCmd)
            byte[] combinedCmdBlock = new byte[tmpQWRCodeSet.Length + p_bufData.Length + transparentPad.Length];
            tmpQWRCodeSet.CopyTo(combinedCmdBlock, 0);
            p_bufData.CopyTo(combinedCmdBlock, tmpQWRCodeSet.Length);
            transparentPad.CopyTo(combinedCmdBlock, tmpQWRCodeSet.Length + p_bufData.Length);

            return combinedCmdBlock;
        }

        /// <summary>
        /// 計算明細條碼寬度及明細條碼數量，自訂格式則首碼為0x20+、接續為0x80+
        /// </summary>
        public byte[] eReceiptQRCode(byte[] p_bufData, short p_i16ForceVersion)
        {
            // QWR Code
            byte[] tmpQWRCodeSet = { 29, 40, 107, 3, 0, 49, 118, (byte)p_i16ForceVersion,          // select QRCode Version
                29, 40, 107, 4, 0, 49, 65, 50, 0,                             // function 165: store data in buffer
                29, 40, 107, 3, 0, 49, 67, 3,                                 // block size      
                29, 40, 107, 3, 0, 49, 69, 48,                                // correction level 
                29, 40, 107, (byte)((p_bufData.Length+3) & 255), (byte)((p_bufData.Length+3) >> 8), 49, 80, 48         // store data to internal buffer };
            };

            // prepare a transparent pad for continous printing mode
            byte[] transparentPad = { // note that the last byte must be 48, cause its a group, not setting property
                    29, 40, 107, 3, 0, 49, 81, 48
            };

            // combine command block (QRCodeBeginCmd, QRCode Binary, QRCodeEndCmd)
            byte[] combinedCmdBlock = new byte[tmpQWRCodeSet.Length + p_bufData.Length + transparentPad.Length];
            tmpQWRCodeSet.CopyTo(combinedCmdBlock, 0);
            p_bufData.CopyTo(combinedCmdBlock, tmpQWRCodeSet.Length);
            transparentPad.CopyTo(combinedCmdBlock, tmpQWRCodeSet.Length + p_bufData.Length);

            return combinedCmdBlock;
        }
        #endregion
    }
}
