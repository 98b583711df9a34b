/*
 * Keeps a primitive value or byte array as Rijndael ciphertext, using a random key and IV created
 * for each instance. Each constructor turns its value into bytes with BitConverter and passes them
 * to SaveData, which generates the key and IV and stores the encrypted bytes. A GetValue overload
 * later decrypts with that same instance's key. A stored value can therefore be read back only
 * through the object that stored it, with the overload for the type it was created from.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

public class Cryptogram
{
    byte[] m_Data;
    RijndaelManaged m_Crypt = new RijndaelManaged();

    /// <summary>
    /// Always throws, so an instance must be built from a value.
    /// </summary>
    public Cryptogram()
    {
        throw new Exception("Invalid data!!!");
    }

    public Cryptogram(char Value)
    {
        byte[] data = null;

        data = BitConverter.GetBytes(Value);
        SaveData(data);
    }

    public Cryptogram(short Value)
    {
        byte[] data = null;

        data = BitConverter.GetBytes(Value);
        SaveData(data);
    }

    public Cryptogram(float Value)
    {
        byte[] data = null;

        data = BitConverter.GetBytes(Value);
        SaveData(data);
    }

    public Cryptogram(int Value)
    {
        byte[] data = null;

        data = BitConverter.GetBytes(Value);
        SaveData(data);
    }

    public Cryptogram(long Value)
    {
        byte[] data = null;

        data = BitConverter.GetBytes(Value);
        SaveData(data);
    }

    public Cryptogram(double Value)
    {
        byte[] data = null;

        data = BitConverter.GetBytes(Value);
        SaveData(data);
    }

    /// <summary>
    /// A byte is widened to Int16 and stored as two bytes, and GetValue(ref byte) reads it back the
    /// same way.
    /// </summary>
    public Cryptogram(byte Value)
    {
        byte[] data = null;

        data = BitConverter.GetBytes((Int16)Value);
        SaveData(data);
    }

    public Cryptogram(uint Value)
    {
        byte[] data = null;

        data = BitConverter.GetBytes(Value);
        SaveData(data);
    }

    public Cryptogram(ulong Value)
    {
        byte[] data = null;

        data = BitConverter.GetBytes(Value);
        SaveData(data);
    }

    public Cryptogram(byte[] Data)
    {
        SaveData(Data);
    }

    /// <summary>
    /// A new key and IV are generated on each call, so each instance has its own. They are kept
    /// only in m_Crypt and nothing here exports them.
    /// </summary>
    void SaveData(byte[] Data)
    {
        m_Crypt.GenerateKey();
        m_Crypt.GenerateIV();

        // The ciphertext is padded to whole cipher blocks, so with the default 128-bit block a
        // 4-byte int is stored as 16 bytes.
        byte[] data = Encrypt(Data);

        m_Data = new byte[data.Length];

        Buffer.BlockCopy(data, 0, m_Data, 0, m_Data.Length);
    }

    byte[] Encrypt(byte[] Data)
    {
        MemoryStream origin = new MemoryStream();
        ICryptoTransform crypto = m_Crypt.CreateEncryptor();
        CryptoStream output;

        output = new CryptoStream(origin, crypto, CryptoStreamMode.Write);
        output.Write(Data, 0, Data.Length);
        output.FlushFinalBlock();

        return origin.ToArray();
    }

    /// <summary>
    /// Decrypts m_Data into the caller's buffer. The MemoryStream wraps Data at a fixed size, so
    /// the plaintext overwrites Data from its start and must fit in it; a longer plaintext makes
    /// the write fail.
    /// </summary>
    void Decrypt(byte[] Data)
    {
        MemoryStream origin = new MemoryStream(Data);
        ICryptoTransform crypto = m_Crypt.CreateDecryptor();
        CryptoStream output;

        output = new CryptoStream(origin, crypto, CryptoStreamMode.Write);
        output.Write(m_Data, 0, m_Data.Length);
        output.FlushFinalBlock();
    }

    /// <summary>
    /// Each GetValue uses the incoming value only to get a buffer of the type's size. The decrypted
    /// bytes replace its contents and are then converted back, so an int stored as 4 bytes is read
    /// through GetValue(ref int).
    /// </summary>
    public void GetValue(ref char Value)
    {
        byte[] data = BitConverter.GetBytes(Value);

        Decrypt(data);
        Value = BitConverter.ToChar(data, 0);
    }

    public void GetValue(ref Int16 Value)
    {
        byte[] data = BitConverter.GetBytes(Value);

        Decrypt(data);
        Value = BitConverter.ToInt16(data, 0);
    }

    public void GetValue(ref Int32 Value)
    {
        byte[] data = BitConverter.GetBytes(Value);

        Decrypt(data);
        Value = BitConverter.ToInt32(data, 0);
    }

    public void GetValue(ref Int64 Value)
    {
        byte[] data = BitConverter.GetBytes(Value);

        Decrypt(data);
        Value = BitConverter.ToInt64(data, 0);
    }

    public void GetValue(ref double Value)
    {
        byte[] data = BitConverter.GetBytes(Value);

        Decrypt(data);
        Value = BitConverter.ToDouble(data, 0);
    }

    public void GetValue(ref byte Value)
    {
        byte[] data = BitConverter.GetBytes((Int16)Value);

        Decrypt(data);
        Value = (byte)BitConverter.ToInt16(data, 0);
    }

    public void GetValue(ref ushort Value)
    {
        byte[] data = BitConverter.GetBytes(Value);

        Decrypt(data);
        Value = BitConverter.ToUInt16(data, 0);
    }

    public void GetValue(ref uint Value)
    {
        byte[] data = BitConverter.GetBytes(Value);

        Decrypt(data);
        Value = BitConverter.ToUInt32(data, 0);
    }

    public void GetValue(ref ulong Value)
    {
        byte[] data = BitConverter.GetBytes(Value);

        Decrypt(data);
        Value = BitConverter.ToUInt64(data, 0);
    }
}
