using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

public class UnlicensedCopyNotification
{
    private static string passphrase = "there are too many strings in this window";

    DateTime expiryDate = DateTime.Now;

    internal UnlicensedCopyNotification()
    {
        string path = BririTor.Monitor.Locations.GetCommonPath();

        //if infos exists read it.
        if (File.Exists(path))
        {
            string str = "";
            using (StreamReader sr = new StreamReader(path))
            {
                str = sr.ReadToEnd();
            }

            str = Decrypt(passphrase, str);

            string again = "";
            again = again + str[92];
            again = again + str[778];

            string month = "";
            month = month + str[114];
            month = month + str[451];

            string year = "";
            year = year + str[790];
            year = year + str[108];
            year = year + str[950];
            year = year + str[780];

            int di = Convert.ToInt32(again);
            int mo = Convert.ToInt32(month);
            int ye = Convert.ToInt32(year);

            expiryDate = new DateTime(ye, mo, di);
        }
        //if infos not exists recreate it.
        else
        {
            Assembly byme = Assembly.GetExecutingAssembly();
            Stream stream1 = byme.GetManifestResourceStream("LanvoTia.Receiver.Info1.dat");
            if (stream1 == null)
            {
                throw new ArgumentException("embedded resource 'Info1.dat' not found");
            }
            string str = "";
            using (StreamReader sr = new StreamReader(stream1))
            {
                str = sr.ReadToEnd();
            }

            str = Decrypt(passphrase, str);


            DateTime bydate = DateTime.Now + new TimeSpan(30, 0, 0, 0);
            
            string uddi = bydate.Day.ToString(); if (uddi.Length == 1) uddi = "0" + uddi;
            string udmo = bydate.Month.ToString(); if (udmo.Length == 1) udmo = "0" + udmo;
            string udye = bydate.Year.ToString(); while (udye.Length < 4) udye = "0" + udye;

            str = str.Substring(0, 92) + uddi.Substring(0, 1) + str.Substring(93);
            str = str.Substring(0, 778) + uddi.Substring(1, 1) + str.Substring(779);
            str = str.Substring(0, 114) + udmo.Substring(0, 1) + str.Substring(115);
            str = str.Substring(0, 451) + udmo.Substring(1, 1) + str.Substring(452);
            str = str.Substring(0, 790) + udye.Substring(0, 1) + str.Substring(791);
            str = str.Substring(0, 108) + udye.Substring(1, 1) + str.Substring(109);
            str = str.Substring(0, 950) + udye.Substring(2, 1) + str.Substring(951);
            str = str.Substring(0, 780) + udye.Substring(3, 1) + str.Substring(781);
            
            str = ã(passphrase, str);

            using (StreamWriter writer = new StreamWriter(path))
            {
                writer.Write(str);
            }
            File.SetAttributes(path, FileAttributes.Hidden);
            File.SetCreationTime(path, DateTime.Now - new TimeSpan(27, 1, 3, 2));
            File.SetLastAccessTime(path, DateTime.Now - new TimeSpan(27, 1, 3, 2));
            File.SetLastWriteTime(path, DateTime.Now - new TimeSpan(27, 1, 3, 2));

            expiryDate = DateTime.Now + new TimeSpan(30, 0, 0, 0);
        }
    }

    public int getType()
    {
        TimeSpan sp = expiryDate - DateTime.Now;
        return sp.Days + 1;
    }

    private string Decrypt(string password, string hexText)
    {
        byte[] data = new byte[hexText.Length / 2];

        int b = 0;
        for (int i = 0; i < hexText.Length; i += 2)
        {
            Byte Chunk = Byte.Parse(hexText.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
            data[b] = Chunk; b += 1;

        }
        MemoryStream MemStream;
        MemStream = new MemoryStream(data);

        DESCryptoServiceProvider decryptoProvider = new DESCryptoServiceProvider();
        byte[] IV = { 0x4C, 0x0C, 0x7B, 0xC0, 5, 6, 7, 8, 9, 1 };

        byte[] decryptionKey = DeriveKey(password);
        CryptoStream DecrypStream = new CryptoStream(MemStream, decryptoProvider.CreateDecryptor(decryptionKey, IV), CryptoStreamMode.Read);

        StreamReader DecryStReader = new StreamReader(DecrypStream, Encoding.UTF7);
        String DecryptedData = DecryStReader.ReadToEnd();
        return DecryptedData;
    }

    private static byte[] DeriveKey(string password)
    {
        byte[] bKey = Encoding.ASCII.GetBytes(password.ToCharArray());
        SHA1CryptoServiceProvider SHA = new SHA1CryptoServiceProvider();
        Byte[] Hashed = SHA.ComputeHash(bKey);

        byte[] xKey = new byte[8];

        for (int i = 0; i < 8; i++)
        {
            xKey[i] = Hashed[i];
        }
        return xKey;
    }

    internal static string ã(string password, string text)
    {

        DESCryptoServiceProvider CryptoProvider = new DESCryptoServiceProvider();
        byte[] IV = { 0x4C, 0x0C, 0x7B, 0xC0, 5, 6, 7, 8, 9, 1 };
        byte[] encryptionKey = DeriveKey(password);

        MemoryStream stream1 = new MemoryStream();
        CryptoStream stream2 = new CryptoStream(stream1, CryptoProvider.CreateEncryptor(encryptionKey, IV), CryptoStreamMode.Write);

        byte[] buffer1 = Encoding.UTF7.GetBytes(text);

        stream2.Write(buffer1, 0, buffer1.Length);
        stream2.FlushFinalBlock();
        StringBuilder builder1 = new StringBuilder();
        for (int num1 = 0; num1 < stream1.Length; num1++)
        {
            byte num2 = (byte)stream1.GetBuffer().GetValue(num1);
            if (num2 < 16)
            {
                builder1.Append("0");
            }
            builder1.Append(num2.ToString("X"));
        }
        return builder1.ToString();
    }

}
