/*
 * Checks that any one of DoMux's four shares can be lost and rebuilt. The chosen share is zeroed
 * from index 6 on, and DoDMux rebuilds it. The three streams must then give back the input bytes,
 * in order.
 */
using System;
using myClass;
using Xunit;

namespace WelriVik.Tests
{
    /// <summary>
    /// DoMux splits bytes into four Hadamard shares; DoDMux rebuilds one lost share.
    /// </summary>
    public class Class1Tests
    {
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void Any_one_lost_share_is_rebuilt(int lost)
        {
            byte[] data = new byte[1000];
            new Random(7).NextBytes(data);
            class1 mux = new class1();
            long[][] shares;
            mux.DoMux(data, 3, out shares);
            for (int j = 6; j < shares[lost].Length; j++)
                shares[lost][j] = 0;

            byte[,] streams;
            mux.DoDMux(shares, out streams, lost);

            int third = data.Length / 3;
            // The last stream takes the remainder: with 1000 bytes the streams hold 333, 333 and
            // 334 bytes, which are read back in sequence.
            int[] lengths = { third, third, data.Length - 2 * third };
            int at = 0;
            for (int stream = 0; stream < 3; stream++)
                for (int i = 0; i < lengths[stream]; i++)
                    Assert.Equal(data[at++], streams[stream, i]);
        }
    }
}
