/*
 * Runs several checks on the running program and joins them in IsOk. IsOk needs no managed or
 * native debugger attached, a nonzero flags word read from the executable file, a verified
 * strong-name signature on that file, a public key token equal to the key given to the
 * constructor, and security enabled. The three checks that read or verify the file store their
 * result and a paired "done" flag, so each runs only once per instance. IsOk joins them with &&,
 * so later checks run only if the earlier ones pass.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security;
using System.Security.Permissions;

namespace LanvoTia
{
    public class IntegrityChecker
    {
        private FileStream myFileStream;

        #region private memebers
        private bool isSignedByMe;
        private bool isToolAttached;

        /// <summary>
        /// Each flag is set only after its result field holds a computed value. checkWasNegative
        /// holds the SignatureMatched result.
        /// </summary>
        private bool isWithInImageChecker;
        private bool isWithInDirBoundChecker;
        private bool isWithInToolAttachedChecker;

        private bool checkWasNegative;
        #endregion

        /// <summary>
        /// The parameterless constructor leaves an 8-byte array. The key constructor stores the
        /// caller's array reference itself.
        /// </summary>
        private byte[] keyToSignedAssemblies = new byte[8];

        public IntegrityChecker()
        {
        }

        public IntegrityChecker(byte[] key)
        {
            this.keyToSignedAssemblies = key;
        }

        public bool IsNotDebugged
        {
            // True only when neither Debugger.IsAttached nor the native check reports a debugger.
            get { return !Debugger.IsAttached && !BririTor.Monitor.NativeMethods.IsDebuggerAttached(); }
        }

        public bool IsSecurityEnabled
        {
            get { return SecurityManager.SecurityEnabled; }
        }

        public bool IsSignedByMe
        {
            get
            {
                if (this.isWithInImageChecker)
                {
                    return this.isSignedByMe;
                }
                this.isSignedByMe = false;
                // If IsSignedByMe1 throws, the done flag stays false, so the next read tries
                // again.
                this.isSignedByMe = this.IsSignedByMe1();
                this.isWithInImageChecker = true;
                return this.isSignedByMe;
            }
        }

        public bool SignatureMatched
        {
            get
            {
                if (this.isWithInDirBoundChecker)
                {
                    return this.checkWasNegative;
                }

                this.checkWasNegative = false;
                this.checkWasNegative = IsMySigntureMatched(this.keyToSignedAssemblies);
                this.isWithInDirBoundChecker = true;

                return this.checkWasNegative;
            }
        }

        public bool IsToolAttached
        {
            get
            {
                if (this.isWithInToolAttachedChecker)
                {
                    return this.isToolAttached;
                }
                this.isToolAttached = false;
                this.isToolAttached = this.IsToolAttached1();
                this.isWithInToolAttachedChecker = true;
                return this.isToolAttached;
            }
        }

        public bool IsOk
        {
            get
            {
                // Order matters: a debugger found first skips the file reads and the signature
                // check.
                return this.IsNotDebugged && this.IsToolAttached && this.IsSignedByMe && this.SignatureMatched && this.IsSecurityEnabled;
            }
        }

        private bool IsSignedByMe1()
        {
            // Convert.ToByte gives 0 for false and 1 for true. Yes is passed by value and No by
            // reference to the native call.
            byte No = Convert.ToByte(false);
            byte Yes = Convert.ToByte(true);

            // The same path IsToolAttached1 opens: the base directory joined directly to the app
            // domain's friendly name.
            string fname = AppDomain.CurrentDomain.BaseDirectory + AppDomain.CurrentDomain.FriendlyName;
            return BririTor.Monitor.NativeMethods.VerifyStrongNameSignature(fname, Yes, ref No);
        }

        /// <summary>
        /// Matches only when the lengths are equal and every byte is equal. A key of 7 bytes
        /// against an 8-byte token returns false without comparing, and a null key throws.
        /// </summary>
        private static bool IsMySigntureMatched(byte[] theKey)
        {
            AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
            byte[] myKey = assemblyName.GetPublicKeyToken();

            if (theKey.Length == myKey.Length)
            {
                for (int i = 0; i < myKey.Length; i++)
                {
                    if (theKey[i] != myKey[i])
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the executable file at fixed header offsets. The file is opened in the base
        /// directory, as IsSignedByMe1 does, whatever the current directory is.
        /// </summary>
        private bool IsToolAttached1()
        {
            string fname = AppDomain.CurrentDomain.BaseDirectory + AppDomain.CurrentDomain.FriendlyName;
            using (this.myFileStream = System.IO.File.Open(fname, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                // The word at offset 60 is the base for every later offset.
                int iIndex = GetWord(60);
                short iNoOfSections = GetSectionCount(iIndex + 4 + 2);
                // A fixed 232 bytes past the base. For example, a base of 128 gives 360.
                int iCorHeader = iIndex + 4 + 20 + 96 + 112;
                int iIMAGE_SECTION_HEADER = GetWord(iCorHeader);

                int TextVAddress = 0;
                int TextRawData = 0;
                // Section headers start 16 bytes after iCorHeader and are 40 bytes apart. If
                // several names match, the last one wins; if none match, both values stay 0.
                int sectionHeaderOfText = (iCorHeader + 16);
                byte[] sectionName = { 0x2e, 0x74, 0x65, 0x78, 0x74, 0, 0, 0 };

                for (int i = 0; i < iNoOfSections; ++i)
                {
                    int currentSectionHeader = sectionHeaderOfText + (i * 40/* sizeof each section header*/);
                    byte[] currentSectionName = ReadnWord(currentSectionHeader);

                    if (strcmp(currentSectionName, sectionName))
                    {
                        TextVAddress = GetWord(currentSectionHeader + 12);
                        TextRawData = GetWord(currentSectionHeader + 20);
                    }
                }

                // Turns the stored value into a file position. For example, a value of 0x2008 with
                // TextVAddress 0x2000 and TextRawData 0x200 gives 0x208.
                iIMAGE_SECTION_HEADER = iIMAGE_SECTION_HEADER - TextVAddress + TextRawData;

                int _FlagsAddress = iIMAGE_SECTION_HEADER + 32;
                // The word 32 bytes past that position is read; any nonzero value makes the check
                // true.
                int flags = GetWord(_FlagsAddress);
                return (0 != flags) ? true : false;
            }
        }

        private static bool strcmp(byte[] s1, byte[] s2)
        {
            // Compares only up to the shorter length, so a prefix counts as equal and an empty
            // array matches anything. Both arrays here are 8 bytes.
            int length = (s1.Length > s2.Length) ? s2.Length : s1.Length;
            for (int count = 0; count < length; ++count)
            {
                if (s1[count] != s2[count])
                {
                    return false;
                }
            }
            return true;
        }

        private short GetSectionCount(int Address)
        {
            byte[] iBuff = new byte[2];
            this.myFileStream.Seek(Address, System.IO.SeekOrigin.Begin);
            this.myFileStream.Read(iBuff, 0, iBuff.Length);
            // Each reader seeks to an absolute position from the file start and decodes the bytes
            // in the machine's byte order.
            return BitConverter.ToInt16(iBuff, 0);
        }

        private int GetWord(int Address)
        {
            byte[] iBuff = new byte[4];
            this.myFileStream.Seek(Address, System.IO.SeekOrigin.Begin);
            this.myFileStream.Read(iBuff, 0, iBuff.Length);
            int l = BitConverter.ToInt32(iBuff, 0);
            return l;
        }

        private byte[] ReadnWord(int Address)
        {
            byte[] iBuff = new byte[8];
            this.myFileStream.Seek(Address, System.IO.SeekOrigin.Begin);
            this.myFileStream.Read(iBuff, 0, iBuff.Length);
            return iBuff;
        }
    }
}
