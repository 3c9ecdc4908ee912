/*
 * Encrypts text into hex with a 64-bit block routine, and reverses this. FormatKey turns the
 * clsMd5 hash of the key into four 32-bit words. The data is cut into 8-byte blocks packed
 * little-endian into two words, passed through code or decode, and written out as lowercase hex or
 * as raw characters. Both public methods log any exception and return an empty string.
 */
using UnityEngine;
using System;
using System.Text;

public sealed class TEA : iTEA
{
    #region iTEA Members

    #region Encryption / Decryption Methods

    public string Encrypt(string Data, string Key)
    {
        try
        {
            // MD5 encrypt the key to ensure it is fixed length
            clsMd5 md5 = new clsMd5();
            // The key words come from the MD5 hex digest, not from the raw key, so a key of any
            // length gives the same 128-bit key size.
            uint[] KeyBytes = FormatKey(md5.Encrypt(Key));

            // Convert the data into a byte[] array
            byte[] DataBytes = Encoding.UTF8.GetBytes(Data);
            // The data is zero-padded to a multiple of 8 bytes; for example, 13 UTF-8 bytes become
            // 16.
            if (DataBytes.Length % 8 != 0)
            {
                // Need to padd out the data-array to the correct size.
                int iNewSize = DataBytes.Length;
                while (iNewSize % 8 != 0)
                {
                    iNewSize++;
                }
                DataBytes = (byte[])ArrayHelper.ReDimPreserve(DataBytes, iNewSize);
            }

            string ResultString = string.Empty;
            uint[] v = new uint[2];
            int i = 0;
            for (i = 0; i < DataBytes.Length; i += 8)
            {
                v[0] = ConvertBytesToUInt(DataBytes[i], DataBytes[i + 1], DataBytes[i + 2], DataBytes[i + 3]);
                v[1] = ConvertBytesToUInt(DataBytes[i + 4], DataBytes[i + 5], DataBytes[i + 6], DataBytes[i + 7]);

                code(v, KeyBytes);

                // Each 8-byte block becomes 16 lowercase hex characters, with the low byte of each
                // word first. The output is therefore twice the padded byte count in length.
                ResultString += ConvertUIntToHexString(v[0]) + ConvertUIntToHexString(v[1]);
            }
            return ResultString;
        }
		catch( Exception ex)
        {
            Debug.LogError(ex.Message);
            return string.Empty;
        }
    }

    public string Decrypt(string Data, string Key)
    {
        try
        {
            // MD5 encrypt the key to ensure it is fixed length
            clsMd5 md5 = new clsMd5();
            uint[] KeyBytes = FormatKey(md5.Encrypt(Key));

            // Convert the data into a byte[] array
            int iSplitPos = 0;
            byte[] DataBytes = HexEncoding.GetBytes(Data, out iSplitPos);
            if (DataBytes.Length % 8 != 0)
            {
                // Need to padd out the data-array to the correct size.
                int iNewSize = DataBytes.Length;
                while (iNewSize % 8 != 0)
                {
                    iNewSize++;
                }
                DataBytes = (byte[])ArrayHelper.ReDimPreserve(DataBytes, iNewSize);
            }

            string ResultString = string.Empty;
            uint[] v = new uint[2];
            int i = 0;
            for (i = 0; i < DataBytes.Length; i += 8)
            {
                v[0] = ConvertBytesToUInt(DataBytes[i], DataBytes[i + 1], DataBytes[i + 2], DataBytes[i + 3]);
                v[1] = ConvertBytesToUInt(DataBytes[i + 4], DataBytes[i + 5], DataBytes[i + 6], DataBytes[i + 7]);

                decode(v, KeyBytes);

                ResultString += ConvertUIntToString(v[0]) + ConvertUIntToString(v[1]);
            }

            // Removing every \0 character drops the zero padding, along with any zero byte in the
            // data itself. The remaining characters are then cast back to bytes and decoded as
            // UTF-8.
            return Encoding.UTF8.GetString(Array.ConvertAll(ResultString.Replace("\0", string.Empty).ToCharArray(), c => (byte)c));
        }
		catch(Exception ex)
        {
            Debug.LogError(ex.Message);
            return string.Empty;
        }
    }

    #endregion

    #region Internal Methods

    private void code(uint[] v, uint[] k)
    {

        uint v0 = v[0], v1 = v[1], sum = 0, delta = 2654435769;
        // sum grows by delta once per round and wraps modulo 2^32. The loop ends after exactly 8
        // rounds, when sum equals the wrapped value of delta * 8.
        uint sumLimit = delta * 8;

        while (sum != sumLimit)
        {
            // v1 is mixed into v0 with the key word picked by the low two bits of sum; then sum
            // advances and v0 is mixed into v1 with the word picked by bits 11 and 12.
            v0 += (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + k[sum & 3]);
            sum += delta;
            v1 += (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + k[((int)(sum >> 11)) & 3]);
        }

        v[0] = v0;
        v[1] = v1;
    }

    private void decode(uint[] v, uint[] k)
    {
        uint v0 = v[0], v1 = v[1], delta = 2654435769;
        uint sum = delta * 8;


        // Walks sum back from delta * 8 to zero over the same 8 rounds.
        while (sum > 0)
        {
            // Undoes each round in reverse order: v1 is restored with the current sum, sum steps
            // back, then v0 is restored with the earlier sum, mirroring code.
            v1 -= (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + k[((int)(sum >> 11)) & 3]);
            sum -= delta;
            v0 -= (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + k[sum & 3]);

        }
        v[0] = v0;
        v[1] = v1;
    }

    #endregion

    #region Type Conversion Methods

    private string ConvertUIntToString(uint Input)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append((char)(Input & 0xff));
        sb.Append((char)((Input >> 8) & 0xff));
        sb.Append((char)((Input >> 16) & 0xff));
        sb.Append((char)((Input >> 24) & 0xff));
        return sb.ToString();
    }

    private string ConvertUIntToHexString(uint Input)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(ConvertByteToHex((byte)(Input & 0xff)));
        sb.Append(ConvertByteToHex((byte)((Input >> 8) & 0xff)));
        sb.Append(ConvertByteToHex((byte)((Input >> 16) & 0xff)));
        sb.Append(ConvertByteToHex((byte)((Input >> 24) & 0xff)));
        return sb.ToString();
    }

    private string ConvertByteToHex(byte bByte)
    {
        return string.Format("{0:x2}", bByte);
    }

    private uint ConvertStringToUInt_OLD(string Input)
    {
        UInt32 i = (UInt32)Input[0];
        i += (UInt32)Input[1] << 8;
        i += (UInt32)Input[2] << 16;
        i += (UInt32)Input[3] << 24;
        return i;
    }

    /// <summary>
    /// Packs the first four bytes that HexEncoding.GetBytes returns for the text in little-endian
    /// order; for example, bytes 01 02 03 04 give 0x04030201.
    /// </summary>
    private uint ConvertHexStringToUInt(string Input)
    {
        int iSplit = 0;
        byte[] b = HexEncoding.GetBytes(Input, out iSplit);
        uint i = (uint)b[0];
        i += ((uint)b[1] << 8);
        i += ((uint)b[2] << 16);
        i += ((uint)b[3] << 24);
        return i; ;
    }

    private uint ConvertBytesToUInt(byte a, byte b, byte c, byte d)
    {
        uint i = a;
        i += ((uint)b << 8);
        i += ((uint)c << 16);
        i += ((uint)d << 24);
        return i; ;
    }

    private uint[] FormatKey(string Key)
    {
        if (Key.Length == 0)
        {
            throw new ArgumentException("Key must be between 1 and 16 characters in length");
        }
        // The MD5 string has dashes between byte pairs. Removing them leaves 32 hex characters,
        // and padding or cutting to 32 keeps all four 8-character slices in range.
        Key = Key.Replace("-", string.Empty);
        Key = Key.PadRight(32, ' ').Substring(0, 32);
        uint[] uiReturn = new uint[4];
        // Loop through 16 bytes of the string
        int j = 0;
        for (int i = 0; i < Key.Length; i += 8)
        {
            uiReturn[j++] = ConvertHexStringToUInt(Key.Substring(i, 8));
        }
        return uiReturn;
    }

    #endregion

    #endregion
}
