/*
 * Encodes a byte array as four rows of 64-bit numbers and decodes them back; `EK` must be set
 * before either direction runs. `Encrypt` packs the data and 3500 bytes sampled from an embedded
 * resource into rows via `bytesToLongs`. It writes a six-slot header of lengths and the key, then
 * mixes every later column with a 4×4 Hadamard matrix. `Decrypt` checks the key slot, rebuilds the
 * fourth row from the first three plus `ek`, and applies the matrix again. Because H·H = 4I,
 * dividing by 4 then recovers the packed bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace ELROREN
{
    public class ELROREN
    {
        /// <summary>
        /// Scratch buffer used only while `Encrypt` builds the header slot 4.
        /// </summary>
        byte[] arrayFromLong;
        /// <summary>
        /// Filled once by the constructor with the whole embedded resource; `GetRandBytes` draws
        /// its bytes from here.
        /// </summary>
        byte[] fromExtraBytes;
        /// <summary>
        /// Read as `ek.Length` by `bytesToLongs` and `Decrypt`, so `EK` must be assigned before
        /// either is called. `Decrypt` must use the same bytes that `Encrypt` used, because it
        /// recomputes the fourth row from them.
        /// </summary>
        private byte[] ek;
        public byte[] EK
        {
            get { return ek; }
            set { ek = value; }
        }

        public long Const1
        {
            get { return const1; }
        }
        public long Const2
        {
            get { return const2; }
        }
        public long Const3
        {
            get { return const3; }
        }
        public long Const4
        {
            get { return const4; }
        }
        /// <summary>
        /// Added to header slots 0–3 after each stored length is shifted right by 8 bits.
        /// </summary>
        private long const1 = 21000651744802601;
        private long const2 = 3014798146135766;
        private long const3 = 60173334665273019;
        private long const4 = 15368588296766104;

        /// <summary>
        /// Rows are mutually orthogonal, so H·H = 4I. `Decrypt` inverts the `Encrypt` mixing by
        /// multiplying again and dividing each entry by 4.
        /// </summary>
        private long[,] hadamard = new long[,]
        {
            { 1,  1,  1,  1},
            { 1, -1,  1, -1},
            { 1,  1, -1, -1},
            { 1, -1, -1,  1}
        };

        /// <summary>
        /// Number of bytes `GetRandBytes` returns and `Encrypt` appends after the data.
        /// </summary>
        private int extraSize = 3500;

        public ELROREN()
        {
            // The resource name must match an embedded resource, or the stream is null and the
            // `Length` access throws.
            using (Stream myStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("FENVINIA.flowers"))
            {
                this.fromExtraBytes = new byte[myStream.Length];
                myStream.Read(fromExtraBytes, 0, fromExtraBytes.Length);
            }
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="single">原始数据</param>
        /// <param name="usbKey">加密key</param>
        /// <param name="longX1">映射结果</param>
        public void Encrypt(byte[] single, long kn, long usbKey, ref long[][] longX1)
        {
            long[] ar1Len, ar2Len;
            // For example, a 100-byte input gives row lengths 33, 33, 34 and 34. Each row packs
            // into ceil(34/7) = 5 longs, plus 6 header slots, for 11 columns.
            var arr1 = bytesToLongs(single, out ar1Len);
            byte[] randBytes = GetRandBytes();
            var arr2 = bytesToLongs(randBytes, out ar2Len);
            int len1 = arr1[0].Length;
            int len2 = arr2[0].Length;
            long[][] xl = new long[4][];
            // Each row concatenates the data block (including its 6 header slots) and the random
            // block (whose own 6 leading slots stay zero).
            xl[0] = new long[len1 + len2];
            xl[1] = new long[len1 + len2];
            xl[2] = new long[len1 + len2];
            xl[3] = new long[len1 + len2];
            for (int i = 0; i < len1; i++)
            {
                xl[0][i] = arr1[0][i];
                xl[1][i] = arr1[1][i];
                xl[2][i] = arr1[2][i];
                xl[3][i] = arr1[3][i];
            }
            for (int i = 0; i < len2; i++)
            {
                xl[0][i + len1] = arr2[0][i];
                xl[1][i + len1] = arr2[1][i];
                xl[2][i + len1] = arr2[2][i];
                xl[3][i + len1] = arr2[3][i];
            }
            long[] consts = new long[] { const1, const2, const3, const4 };
            for (int i = 0; i < 4; ++i)
            {
                // Every row gets the same header: slots 0–3 hold the data split lengths and slot 5
                // holds the key.
                xl[i][0] = ar1Len[0];
                xl[i][1] = ar1Len[1];
                xl[i][2] = ar1Len[2];
                xl[i][3] = ar1Len[3];
                //赋值加密key
                xl[i][5] = usbKey;
                // Moves the low byte of each length into slot 4 and keeps the rest in slot j. For
                // lengths 33, 33, 34, 34, slot 4 becomes 33<<32 | 33<<24 | 34<<16 | 34<<8, and
                // each slot j becomes 0 + consts[j].
                for (int j = 0; j < 4; j++)
                {
                    arrayFromLong = BitConverter.GetBytes(xl[i][j]);
                    xl[i][4] += arrayFromLong[0];
                    xl[i][4] = xl[i][4] << 8;
                    xl[i][j] = xl[i][j] >> 8;
                    xl[i][j] += consts[j];
                }
            }
            long[] tempArr = new long[4];
            // Only columns from 6 on are mixed; the header columns stay as written. Packed values
            // are below 2^56, so a sum of four stays below 2^58 and cannot overflow.
            for (long i = 0; i < len1 + len2 - 6; i++)
            {
                tempArr[0] = xl[0][i + 6];
                tempArr[1] = xl[1][i + 6];
                tempArr[2] = xl[2][i + 6];
                tempArr[3] = xl[3][i + 6];
                MatMulti(hadamard, tempArr);
                xl[0][i + 6] = tempArr[0];
                xl[1][i + 6] = tempArr[1];
                xl[2][i + 6] = tempArr[2];
                xl[3][i + 6] = tempArr[3];
            }
            longX1 = xl;
        }
        private long[][] bytesToLongs(byte[] single, out long[] xLen)
        {
            long len = single.Length;
            xLen = new long[4];
            byte[][] x1 = new byte[4][];
            // The first two parts each take len/3 bytes and the third takes the rest. For 10 bytes
            // that is 3, 3 and 4. Row 3 takes the largest of these lengths.
            xLen[0] = len / 3;
            xLen[1] = len / 3;
            xLen[2] = len - len / 3 * 2;
            xLen[3] = xLen.Max();
            x1[0] = new byte[xLen[0]];
            x1[1] = new byte[xLen[1]];
            x1[2] = new byte[xLen[2]];
            x1[3] = new byte[xLen[3]];

            for (long i = 0; i < xLen[0]; i++)
            {
                x1[0][i] = single[i];
            }
            for (long i = 0; i < xLen[1]; i++)
            {
                x1[1][i] = single[i + xLen[0]];
            }
            for (long i = 0; i < xLen[2]; i++)
            {
                x1[2][i] = single[i + xLen[0] + xLen[1]];
            }
            // The fourth row carries key bytes instead of data: `ek` is truncated or zero-padded
            // to `xLen[3]` bytes.
            for (long i = 0; i < xLen[3]; i++)
            {
                if (i < ek.Length)
                {
                    x1[3][i] = ek[i];
                }
                else
                {
                    x1[3][i] = 0;
                }
            }
            single = null;

            long[] x1Len = new long[4];
            for (int i = 0; i < 4; i++)
                x1Len[i] = xLen[i] % 7 > 0 ? xLen[i] / 7 + 1 : xLen[i] / 7;
            byte[] bytes = new byte[8];

            long maxLen = x1Len.Max();

            long[][] result = new long[4][];

            for (int i = 0; i < 4; i++)
            {
                // Every row gets the same width so columns line up for the matrix step; the 6
                // leading slots are left for the header.
                result[i] = new long[maxLen + 6];
                for (int j = 0; j < 8; j++)
                    bytes[j] = 0;
                for (long index = 0; index < x1Len[i]; index++)
                {
                    for (long j = 0; j < 7; j++)
                    {
                        if (index * 7 + j == x1[i].Length)
                            break;
                        bytes[j] = x1[i][index * 7 + j];
                    }
                    // Only `bytes[0..6]` are written, and `bytes[7]` stays zero. Each long
                    // therefore holds 7 little-endian bytes and is non-negative.
                    byte2long(bytes, ref result[i][index + 6]);
                }
            }
            x1[0] = null;
            x1[1] = null;
            x1[2] = null;
            x1[3] = null;
            x1 = null;
            return result;
        }
        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="y"></param>
        /// <param name="x"></param>
        public void Decrypt(long[][] y, long usbKey, ref byte[,] x, bool isCheckUSBKey = true)
        {
            long maxLen = -1;
            maxLen = y[0].Length;

            if (isCheckUSBKey)
            {
                // Only row 0 slot 5 is compared. On mismatch the output is set to null and nothing
                // else is decoded.
                if (y[0][5] != usbKey)
                {
                    x = null;
                    return;
                }
            }
            long[] tempArr = new long[4];
            byte[] bytes3 = new byte[(maxLen - 6) * 7];

            // Repacks `ek` into 7-byte longs exactly as `bytesToLongs` does for row 3, so
            // `result3[k]` matches column k+6.
            for (long i = 0; i < (maxLen - 6) * 7; i++)
            {
                if (i < ek.Length)
                {
                    bytes3[i] = ek[i];
                }
                else
                {
                    bytes3[i] = 0;
                }
            }

            byte[] bytes = new byte[8];
            long[] result3 = new long[maxLen - 6];
            for (long i = 0; i < maxLen - 6; i++)
            {
                for (long j = 0; j < 7; j++)
                {
                    bytes[j] = bytes3[i * 7 + j];
                }
                byte2long(bytes, ref result3[i]);
            }

            for (long i = 6; i < maxLen; i++)
            {
                tempArr[0] = y[0][i];
                tempArr[1] = y[1][i];
                tempArr[2] = y[2][i];
                // With y = H·(a,b,c,d), -y0 + y1 + y2 = a - b - c - 3d. Adding 4d gives a - b - c
                // + d, the mixed fourth value. The transmitted row 3 is thus replaced using only
                // the key.
                tempArr[3] = -y[0][i] + y[1][i] + y[2][i] + 4 * result3[i - 6];
                for (int j = 0; j < 4; j++)
                {
                    y[j][i] = tempArr[j];
                }
            }

            long[] longArray = new long[4];
            byte[][] byteArray = new byte[4][];
            byteArray[0] = new byte[8];
            byteArray[1] = new byte[8];
            byteArray[2] = new byte[8];
            byteArray[3] = new byte[8];
            // Each column yields 7 bytes per row. Width is sized at 8 per column, so the last
            // eighth of each row stays zero. The header columns are not decoded.
            x = new byte[4, (maxLen - 6) * 8];
            long allIndex = 0;
            for (long i = 0; i < maxLen - 6; i++)
            {
                for (int j = 0; j < 4; j++)
                    longArray[j] = y[j][i + 6];
                MatMulti(hadamard, longArray);
                for (int j = 0; j < 4; j++)
                    long2byte(longArray[j] / 4, ref byteArray[j]);
                for (int j = 0; j < 7; j++)
                {
                    x[0, allIndex] = byteArray[0][j];
                    x[1, allIndex] = byteArray[1][j];
                    x[2, allIndex] = byteArray[2][j];
                    x[3, allIndex] = byteArray[3][j];
                    allIndex++;
                }
            }
        }
        private void long2byte(long n, ref byte[] N)
        {
            N = new byte[8];
            for (int i = 0; i < 8; i++)
            {
                unchecked
                {
                    // Takes the low byte and shifts right, producing little-endian order; index 7
                    // is the top byte.
                    N[i] = (byte)n;
                    n >>= 8;
                }
            }
        }
        private void byte2long(byte[] N, ref long n)
        {
            n = 0;
            long temp = 0;
            for (int i = 0; i < 8; i++)
            {
                // Byte i goes to bits 8i–8i+7, the inverse of `long2byte` for non-negative values.
                temp = N[i];
                temp <<= 8 * i;
                n = n + temp;
            }
        }
        /// <summary>
        /// 矩阵乘法
        /// </summary>
        /// <param name="taLeft">矩阵左乘</param>
        /// <param name="taRight">矩阵右乘（也是存储结果的矩阵）</param>
        private void MatMulti(long[,] taLeft, long[] taRight)
        {
            //获取矩阵的有效长度
            int rowAndColLen = taLeft.GetLength(0);
            //定义一个结果矩阵
            long[] taTemp = new long[rowAndColLen];

            //计算过程
            for (int i = 0; i < rowAndColLen; i++)
            {
                // Products go into `taTemp` first, because writing into `taRight` mid-loop would
                // corrupt the inputs of later rows.
                long mulRes = 0;
                for (int j = 0; j < rowAndColLen; j++)
                {
                    mulRes += taLeft[i, j] * taRight[j];
                }
                taTemp[i] = mulRes;
            }

            //把结果矩阵values赋值给右乘矩阵
            for (int i = 0; i < rowAndColLen; i++)
                taRight[i] = taTemp[i];
        }
        private byte[] GetRandBytes()
        {
            Random rand = new Random();
            byte[] randBytes = new byte[extraSize];
            for (int i = 0; i < extraSize; i++)
            {
                // `Next(n)` excludes n, so indices range over 0 to Length−2. A fresh `Random` is
                // seeded per call.
                randBytes[i] = fromExtraBytes[rand.Next(fromExtraBytes.Length - 1)];
            }
            return randBytes;
        }
    }
}
