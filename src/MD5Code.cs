/*
 * Encodes a string reversibly by splitting its default-encoding bytes into 6-bit groups and
 * storing each group as one byte plus 60, so every output byte lies between 60 and 123; Decode
 * subtracts 60 and reassembles the 8-bit bytes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;

public class MD5Code
{

    /// <summary>
    /// 字符串加密解密
    /// </summary>
    /// <param name="source"></param>
    /// <returns></returns>
    public static string Encode(string source)
    {
        byte[] strSource = Encoding.Default.GetBytes(source);

        //计算出经加密后的密文是多长
        byte[] bDest;
        // Four output values per three input bytes plus one for any leftover; e.g. 6 bytes give 8,
        // 4 give 6, 5 give 7.
        if (strSource.Length % 3 == 0)
        {
            bDest = new byte[strSource.Length * 4 / 3];
        }
        else
        {
            bDest = new byte[strSource.Length * 4 / 3 + 1];
        }
        // 保存二进制位的变量
        byte[] val = new byte[1];
        //byte[]转成BitArray
        BitArray bitSource = new BitArray(strSource);
        // 用于存放6个二进制位的变量
        BitArray bitVal = new BitArray(6);
        BitArray bitTmp = new BitArray(bitSource.Length);
        //对bitSource每个字节的8个字符进行倒序排列，如对11110101倒序排列成10101111
        for (int i = 0, length = bitSource.Length / 8; i < length; i++)
        {
            // BitArray stores each byte lowest bit first, so reversing every byte puts the bits in
            // most-significant-first order for the grouping below.
            for (int j = 7; j >= 0; j--)
            {
                bitTmp[i * 8 + j] = bitSource[i * 8 + 7 - j];
            }
        }
        //对每3次8位字节转换为4次6位字节进行循环转换
        for (int i = 0, m = bitSource.Length / 6; i < m; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                // Writing index 5-j makes the group's first bit the top bit, so CopyTo yields a
                // value from 0 to 63.
                bitVal[5 - j] = bitTmp[i * 6 + j];
            }
            bitVal.CopyTo(val, 0);
            //把bitVal中的6位字节存储在byte里，作为转换后的字符串
            bDest[i] = val[0];
        }
        //如果不能整除3次8位（原文字符不为3的整数倍），则把剩余的位数按照同样的算法转换。
        if (strSource.Length % 3 == 1)
        {
            // The leftover low bits of the last byte move to the top of a final 6-bit group padded
            // with zeros: 2 bits here, 4 in the next branch.
            bDest[bDest.Length - 1] = (byte)(((byte)(strSource[strSource.Length - 1] << 6) >> 2));
        }
        else if (strSource.Length % 3 == 2)
        {
            bDest[bDest.Length - 1] = (byte)(((byte)(strSource[strSource.Length - 1] << 4) >> 2));
        }
        for (int i = 0; i < bDest.Length; i++)
        {
            bDest[i] = (byte)(bDest[i] + 60);
        }
        return Encoding.Default.GetString(bDest);
    }

    public static string Decode(string source)
    {
        byte[] strDest = Encoding.Default.GetBytes(source);

        // Inverse of the length rule: 8 encoded bytes give 6, 6 give 4, 7 give 5.
        byte[] bSource = new byte[strDest.Length * 3 / 4];

        for (int i = 0; i < strDest.Length; i++)
        {
            strDest[i] = (byte)(strDest[i] - 60);
        }
        for (int i = 0, m = strDest.Length / 4; i < m; i++)
        {
            bSource[i * 3] = (byte)((byte)(strDest[i * 4] << 2) + (byte)(strDest[i * 4 + 1] >> 4));
            bSource[i * 3 + 1] = (byte)((byte)(strDest[i * 4 + 1] << 4) + (byte)(strDest[i * 4 + 2] >> 2));
            bSource[i * 3 + 2] = (byte)((byte)(strDest[i * 4 + 2] << 6) + (byte)(strDest[i * 4 + 3]));
        }
        // Rebuilds the bytes beyond full four-value groups from the last three or two encoded
        // values, matching the tail groups Encode writes.
        if (bSource.Length % 3 == 2)
        {
            bSource[bSource.Length - 2] = (byte)((byte)(strDest[strDest.Length - 3] << 2) + (byte)(strDest[strDest.Length - 2] >> 4));
            bSource[bSource.Length - 1] = (byte)((byte)(strDest[strDest.Length - 2] << 4) + (byte)(strDest[strDest.Length - 1] >> 2));
        }
        else if (bSource.Length % 3 == 1)
        {
            bSource[bSource.Length - 1] = (byte)((byte)(strDest[strDest.Length - 2] << 2) + (byte)(strDest[strDest.Length - 1] >> 4));
        }

        return Encoding.Default.GetString(bSource);
    }

}
