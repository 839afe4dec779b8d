/*
 * Splits a byte array into four parts, packs each part into longs of 7 bytes, and mixes the four
 * streams one chunk at a time with a 4×4 Hadamard matrix. Each stream begins with six header slots
 * that hold the four part lengths. DoDMux reverses the process. It can rebuild one lost stream
 * from the other three, then multiplies by the same matrix and divides by 4 to get the bytes back.
 */
using System.Linq;
using System.Windows;

namespace myClass
{
    public class class1
    {
        /// <summary>
        /// The rows are mutually orthogonal and the matrix is symmetric, so multiplying by it twice
        /// gives 4 times the original. That is why DoDMux divides by 4.
        /// </summary>
        private long[,] hadamard = {
           {  1,  1,  1,  1  },
          {  1, -1,  1, -1  },
           {  1,  1, -1, -1  },
          {  1, -1, -1,  1  } };

        /// <summary>
        /// longX receives four arrays of equal length maxCNT + 6. splitNum 3 gives three data parts
        /// plus an all-zero fourth part. Any other value gives four parts.
        /// </summary>
        public void DoMux(byte[] single, int splitNum, out long[][] longX)
        {
            long n = single.Length;

            long[] midData = new long[4];
            byte[][] byteData = new byte[4][];

            if (splitNum == 3)
            {
                // Example: n = 10 gives parts of 3, 3 and 4 bytes. The fourth part gets the
                // largest length, 4, but is never filled, so it stays all zeros.
                midData[0] = n / 3;//n=3n/3 3n/3--3n/3+1  6n/3-1 
                midData[1] = n / 3;
                midData[2] = n - (n / 3) * 2;
                midData[3] = midData.Max();

                byteData[0] = new byte[midData[0]];
                byteData[1] = new byte[midData[1]];
                byteData[2] = new byte[midData[2]];
                byteData[3] = new byte[midData[3]];

                for (long i = 0; i < midData[0]; i++)
                    byteData[0][i] = single[i];
                for (long i = 0; i < midData[1]; i++)
                    byteData[1][i] = single[i + midData[0]];
                for (long i = 0; i < midData[2]; i++)
                    byteData[2][i] = single[i + midData[0] + midData[1]];
            }
            else
            {
                // Example: n = 10 gives 2, 2, 2 and 4. The last part takes the remainder.
                midData[0] = n / 4;
                midData[1] = n / 4;
                midData[2] = n / 4;
                midData[3] = n - (n / 4) * 3;

                byteData[0] = new byte[midData[0]];
                byteData[1] = new byte[midData[1]];
                byteData[2] = new byte[midData[2]];
                byteData[3] = new byte[midData[3]];

                for (long i = 0; i < midData[0]; i++)
                    byteData[0][i] = single[i];
                for (long i = 0; i < midData[1]; i++)
                    byteData[1][i] = single[i + midData[0]];
                for (long i = 0; i < midData[2]; i++)
                    byteData[2][i] = single[i + midData[0] + midData[1]];
                for (long i = 0; i < midData[3]; i++)
                    byteData[3][i] = single[i + midData[0] + midData[1] + midData[2]];
            }

            // Only clears the local parameter. The caller's array is not affected.
            single = null;

            long[] addLen = new long[4];
            for (int m = 0; m < 4; m++)//计算加7补全后的长度
            {
                // Number of 7-byte chunks, rounded up. For example, 10 bytes gives 2, 7 gives 1
                // and 0 gives 0.
                addLen[m] = (midData[m] % 7) > 0 ? (midData[m] / 7 + 1) : (midData[m] / 7);
            }
            // t7[7] is never written, so it stays 0. Each packed long is therefore below 2^56, and
            // a sum of four of them cannot overflow a long.
            byte[] t7 = new byte[8];
            long maxCNT = addLen.Max();

            longX = new long[4][];

            for (int i = 0; i < 4; i++)
            {
                // Chunk j sits at index j + 6 after the header. Streams with fewer chunks keep
                // zeros at the end.
                longX[i] = new long[maxCNT + 6];
                for (int j = 0; j < 8; j++)
                    t7[j] = 0;
                for (long j = 0; j < addLen[i]; j++)
                {
                    for (long k = 0; k < 7; k++)
                    {
                        if ((j * 7 + k) == byteData[i].Length)//在下一次之前
                            break;
                        t7[k] = byteData[i][j * 7 + k];
                    }
                    byte2long(t7, ref longX[i][j + 6]);//64---7  
                }
            }

            byteData[0] = null; byteData[1] = null; byteData[2] = null; byteData[3] = null;
            byteData = null;

            for (int i = 0; i < 4; i++)
            {
                // Every stream carries all four part lengths, so any surviving stream can supply
                // them. Slots 4 and 5 stay 0.
                longX[i][0] = midData[0]; longX[i][1] = midData[1];
                longX[i][2] = midData[2]; longX[i][3] = midData[3];
            }

            long[] longY = new long[4];
            // Chunks with the same index from the four streams form one vector. After the mix,
            // each output stream holds one row of the product.
            for (long i = 0; i < maxCNT; i++)
            {
                longY[0] = longX[0][i + 6];
                longY[1] = longX[1][i + 6];
                longY[2] = longX[2][i + 6];
                longY[3] = longX[3][i + 6];
                MatMulti(hadamard, longY);
                longX[0][i + 6] = longY[0];
                longX[1][i + 6] = longY[1];
                longX[2][i + 6] = longY[2];
                longX[3][i + 6] = longY[3];

            }

        }

        /// <summary>
        /// Every y[i], including the lost one, must be an allocated array at least len long,
        /// because the loop below writes group back into all four streams. A missedMuxNo outside 0
        /// to 3 uses all four streams as given.
        /// </summary>
        public void DoDMux(long[][] y, out byte[,] x, int missedMuxNo)
        {
            long len = -1;

            // len comes from the last stream that is not missing. Streams from DoMux all have the
            // same length.
            for (int i = 0; i < 4; i++)
            {
                if (i == missedMuxNo)
                    continue;
                len = y[i].Length;
            }

            long[] group = new long[4];
            for (long j = 6; j < len; j++)
            {
                // Each formula equals the lost value only when the fourth part's chunk is 0. DoMux
                // guarantees that for splitNum 3, because its fourth part is all zeros.
                switch (missedMuxNo)
                {
                    case 0:
                        group[0] = y[1][j] + y[2][j] - y[3][j];
                        group[1] = y[1][j];
                        group[2] = y[2][j];
                        group[3] = y[3][j];
                        break;
                    case 1:
                        group[0] = y[0][j];
                        group[1] = y[0][j] - y[2][j] + y[3][j];
                        group[2] = y[2][j];
                        group[3] = y[3][j];
                        break;
                    case 2:
                        group[0] = y[0][j];
                        group[1] = y[1][j];
                        group[2] = y[0][j] - y[1][j] + y[3][j];
                        group[3] = y[3][j];
                        break;
                    case 3:
                        group[0] = y[0][j];
                        group[1] = y[1][j];
                        group[2] = y[2][j];
                        group[3] = -y[0][j] + y[1][j] + y[2][j];
                        break;
                    default:
                        group[0] = y[0][j];
                        group[1] = y[1][j];
                        group[2] = y[2][j];
                        group[3] = y[3][j];
                        break;
                }

                for (long i = 0; i < 4; i++)
                {
                    y[i][j] = group[i];
                }
            }

            long[] x4 = new long[4];
            byte[][] x4Byte = new byte[4][];
            x4Byte[0] = new byte[8];
            x4Byte[1] = new byte[8];
            x4Byte[2] = new byte[8];
            x4Byte[3] = new byte[8];
            // Each row has room for 8 bytes per chunk, but only 7 are written, so the tail of each
            // row stays 0. The lengths in y[i][0..3] tell how many leading bytes are real data.
            x = new byte[4, (len - 6) * 8];

            long cntX2 = 0;
            for (long i = 0; i < (len - 6); i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    x4[j] = y[j][i + 6];
                }

                // Example: x = (5,0,0,0) mixes to y = (5,5,5,5). Multiplying again gives
                // (20,0,0,0), and dividing by 4 returns 5.
                MatMulti(hadamard, x4);
                for (int j = 0; j < 4; j++)
                {
                    long2byte(x4[j] / 4, ref x4Byte[j]);//8个字节存储的，原始的只有7个。最后一位是0
                }
                for (int j = 0; j < 7; j++)
                {
                    x[0, cntX2] = x4Byte[0][j];
                    x[1, cntX2] = x4Byte[1][j];
                    x[2, cntX2] = x4Byte[2][j];
                    x[3, cntX2] = x4Byte[3][j];
                    cntX2++;
                }
            }

        }

        /// <summary>
        /// Writes n low byte first into a newly allocated array, replacing the one passed by ref.
        /// For example, 513 becomes {1,2,0,0,0,0,0,0}.
        /// </summary>
        public void long2byte(long n, ref byte[] N)
        {
            N = new byte[8];
            for (int i = 0; i < 8; i++)
            {
                N[i] = (byte)(n);
                n = n >> 8;
            }
        }

        /// <summary>
        /// Inverse of long2byte. It reads N low byte first, so {1,2,0,...} gives 513.
        /// </summary>
        public void byte2long(byte[] N, ref long n)
        {
            n = 0;
            long k = 0;
            for (int i = 0; i < 8; i++)
            {
                k = N[i];
                k = k << (8 * i);
                n = n + k;
            }

        }

        /// <summary>
        /// Multiplies a square matrix by taRight in place. Results go to a buffer first because
        /// every row needs the original inputs, and overwriting taRight during the loop would
        /// corrupt the later rows.
        /// </summary>
        public void MatMulti(long[,] taLeft, long[] taRight)
        {
            int LR = taLeft.GetLength(0);//行数
            int i, j;

            long[] result = new long[LR];

            for (i = 0; i < LR; i++)
            {
                long total = 0;
                for (j = 0; j < LR; j++)
                    total += taLeft[i, j] * taRight[j];
                result[i] = total;
            }
            for (i = 0; i < LR; i++)
                taRight[i] = result[i];

        }



    }

}
