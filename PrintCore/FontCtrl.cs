/*
 * Renders two strings as monochrome raster bytes and returns them as one space-separated decimal
 * command string. Each string is drawn character by character into square GDI+ bitmaps whose side
 * is eight times its size value. Only pure black pixels become set bits, and each row is packed
 * eight pixels to a byte. The two images are placed side by side, with the shorter one centred
 * vertically between blank rows. A fixed header with the byte width and the row count is put in
 * front.
 */
using System;
using System.Drawing;

namespace PrintCore
{
    public class FontCtrl
    {
        public string PrtPicFont(string former, int size1, string later, int size2)
        {
            byte[][] allBytes = CombineArrays(CreateByteArray(former, size1), CreateByteArray(later, size2));
            // The header carries the width of one row in bytes and the number of rows, each
            // followed by a 0. The pixel bytes then follow row by row.
            string order = "29 118 48 0 " + allBytes[0].Length + " 0 " + allBytes.Length + " 0 ";
            string strAll = "";
            for (int i = 0; i < allBytes.Length; i++)
            {
                for (int j = 0; j < allBytes[0].Length; j++)
                {
                    strAll += allBytes[i][j].ToString() + " ";
                }
            }
            return order + strAll.Trim();
        }

        private byte[][] CreateByteArray(string str, int size)
        {
            int index = 0;
            // Size s gives 8s rows and s bytes per character in each row; for example "AB" at size
            // 3 gives 24 rows of 6 bytes. Size must be at least 1, because CombineArrays reads row
            // 0.
            byte[][] bytes = new byte[size * 8][];
            for (int i = 0; i < size * 8; i++)
            {
                byte[] a = new byte[str.Length * size];
                bytes[i] = a;
            }
            foreach (char ch in str)
            {
                //创建文本格式            
                StringFormat sf = new StringFormat();
                //水平居中            
                sf.Alignment = StringAlignment.Center;
                //顶部对齐            
                sf.LineAlignment = StringAlignment.Near;

                //创建8倍的位图            
                Bitmap bit = new Bitmap(size * 8, size * 8);
                Graphics g = Graphics.FromImage(bit);
                // The font size is six eighths of the cell, which leaves a margin; the text is
                // centred horizontally and aligned to the top.
                using (Font font = new Font("宋体", size * 6)) g.DrawString(ch.ToString(), font, Brushes.Black, new Rectangle(0, 0, size * 8, size * 8), sf);
                for (int i = 0; i < bit.Height; i++)
                {
                    int k = 0;
                    byte tempByte = 0x00;
                    for (int j = 0; j < bit.Width; j++)
                    {
                        // Only opaque pure black counts, so anti-aliased grey edge pixels are
                        // dropped. Column j sets bit 7 - j%8, so j=0 adds 128 and j=7 adds 1.
                        if (bit.GetPixel(j, i) == Color.FromArgb(0, 0, 0)) tempByte += (byte)Math.Pow(2, (7 - (j % 8)));
                        // A byte is stored after every eighth column; the bitmap width is a
                        // multiple of 8, so no partial byte is left over.
                        if (j > 0 && (j % 8 == 7))
                        {
                            // index*size places each character's bytes to the right of the
                            // previous character's bytes in the same row.
                            bytes[i][index * size + k] = tempByte;
                            k++;
                            tempByte = 0x00;
                        }
                    }
                }
                index++;
                g.Dispose(); bit.Dispose(); sf.Dispose();
            }
            return bytes;
        }

        private byte[][] CombineArrays(byte[][] former, byte[][] later)
        {
            int totalH1 = former.Length;
            int totalH2 = later.Length;
            // Both heights come from CreateByteArray and are multiples of 8, so their difference
            // is even and the centring window below fits exactly.
            int totalH = totalH1 > totalH2 ? totalH1 : totalH2;
            int prevIndex = 0;
            byte[][] prev = new byte[totalH][], later1 = new byte[totalH][];
            for (int i = 0; i < totalH; i++)
            {
                byte[] a = new byte[former[0].Length + later[0].Length];
                later1[i] = a;
            }
            if (totalH1 < totalH)
            {
                for (int b = 0; b < totalH; b++)
                {
                    byte[] a = new byte[former[0].Length];
                    prev[b] = a;
                    // For example, heights of 24 and 32 give an offset of 4, so rows 4 to 27 take
                    // the shorter image's rows 0 to 23 and the rest stay zero.
                    if (b >= (totalH2 - totalH1) / 2 && b < (totalH2 - (totalH2 - totalH1) / 2))
                    {
                        for (int a1 = 0; a1 < former[0].Length; a1++)
                            prev[b][a1] = former[prevIndex][a1];
                        prevIndex++;
                    }
                }
                for (int i = 0; i < later1.Length; i++)
                {
                    for (int j = 0; j < later1[0].Length; j++)
                    {
                        if (j < former[0].Length) later1[i][j] = prev[i][j];
                        else later1[i][j] = later[i][j - former[0].Length];
                    }
                }
            }
            else if (totalH2 < totalH)
            {
                for (int b = 0; b < totalH; b++)
                {
                    byte[] a = new byte[later[0].Length];
                    prev[b] = a;
                    if (b >= (totalH1 - totalH2) / 2 && b < (totalH1 - (totalH1 - totalH2) / 2))
                    {
                        for (int a1 = 0; a1 < later[0].Length; a1++)
                            prev[b][a1] = later[prevIndex][a1];
                        prevIndex++;
                    }
                }
                for (int i = 0; i < later1.Length; i++)
                {
                    for (int j = 0; j < later1[0].Length; j++)
                    {
                        if (j < former[0].Length) later1[i][j] = former[i][j];
                        else later1[i][j] = prev[i][j - former[0].Length];
                    }
                }
            }
            else
            {
                // When the heights are equal, each row is simply the former row followed by the
                // later row.
                for (int i = 0; i < later1.Length; i++)
                {
                    for (int j = 0; j < later1[0].Length; j++)
                    {
                        if (j < former[0].Length) later1[i][j] = former[i][j];
                        else later1[i][j] = later[i][j - former[0].Length];
                    }
                }

            }

            return later1;
        }
    }
}
