/*
 * Splits files into encrypted share files under three root folders and rebuilds them, and adds
 * helpers for file I/O, paths, contacts and settings. Encryption reads a source file or takes
 * bytes and optionally wraps them with AES keyed from GlobalVar.AESPass1. It then hands them to
 * cELROREN.Encrypt with numbers parsed from KEY and usbKey, and saves the returned long arrays as
 * three files (Encrypt) or merged into one (Encrypt_one). Decrypt reverses this, and the
 * ProcessFile_restore and Process_Encrypt wrappers turn its integer codes into messages in the
 * language picked by GlobalVar.lanGuage. The path helpers derive share names of the form name_0,
 * name_1 and name_2 plus CDGEXTENSION from H0_folder to H2_folder. The contact list goes through
 * the same encrypt path, and the settings file through AES with a fixed key.
 */
using CONTACT;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Reflection;
using System.Runtime;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Globalization;

/// <summary>
/// components to process encrypt/decrypt logic
/// </summary>
namespace UTILITY
{
    /// <summary>
    /// Holds the keys, root folders and cipher engine for a session; several methods reach the
    /// shared copy through GlobalVar.utility, so they read that instance's usbKey, KEY and folders
    /// rather than this one's when the two differ.
    /// </summary>
    class Utility

    {
        #region properties
        /// <summary>
        /// Cipher engine built in the constructor; Encrypt and Decrypt call it, and Decrypt also
        /// reads its Const1 to Const4 to unpack share headers.
        /// </summary>
        public ELROREN.ELROREN cELROREN;
        /// <summary>
        /// Numeric string parsed with Convert.ToInt64 and passed to the engine; the sixth header
        /// long of a share file must equal it before Delete or Delete_one removes that file.
        /// </summary>
        public string usbKey { get; set; }
        /// <summary>
        /// Numeric string parsed with Convert.ToInt64; Encrypt always passes it to the engine as
        /// keyOriginal, while Encrypt_one passes it only when splitNum equals GlobalVar.SPLITNUM.
        /// </summary>
        public string KEY { get; set; }
        public string backupFolder { get; set; }
        /// <summary>
        /// Share roots; GetNodeFullpaths replaces the last character of each root with 1, 2 or 3,
        /// while FileNameToELRORENFullName1 uses the roots as they are.
        /// </summary>
        public string H0_folder { get; set; }
        public string H1_folder { get; set; }
        public string H2_folder { get; set; }
        /// <summary>
        /// Suffix appended after "_0", "_1" or "_2" to every share file name.
        /// </summary>
        public string CDGEXTENSION { get; set; }

        /// <summary>
        /// Memory reservation held only while GetBytesFromFile reads a file, and disposed in that
        /// method's finally block.
        /// </summary>
        private MemoryFailPoint memFailPoint = null;
        /// <summary>
        /// Set by DomainMapper when a domain cannot be converted; IsValidEmail clears it before the
        /// replace and checks it after, so both must run on the same instance in that order.
        /// </summary>
        private bool invalid = false;
        /// <summary>
        /// Key bytes rebuilt from GlobalVar.AESPass1 before each AES call, so a changed password
        /// takes effect on the next encrypt or decrypt.
        /// </summary>
        byte[] AESPass = null;

        #endregion

        #region methods
        /// <summary>
        /// Only the engine is created here; usbKey, KEY and the folder properties must be assigned
        /// before any encrypt, decrypt or path method runs.
        /// </summary>
        public Utility()
        {
            cELROREN = new ELROREN.ELROREN();
        }

        /// <summary>
        /// Inverts the bits of the UTF-8 bytes at even positions only, because both the loop body
        /// and the for header advance i; for "AB" the bytes 0x41 0x42 become 0xBE 0x42 before
        /// Base64 encoding.
        /// </summary>
        public string EncodeTo64UTF8(string m_enc)
        {
            byte[] toEncodeAsBytes = System.Text.Encoding.UTF8.GetBytes(m_enc);

            for (int i = 0; i < toEncodeAsBytes.Length; i++)
            {
                byte b = (byte)~toEncodeAsBytes[i];
                toEncodeAsBytes[i] = b;
                i++;
            }

            string returnValue  = System.Convert.ToBase64String(toEncodeAsBytes);

            return returnValue;
        }
        /// <summary>
        /// Reverses EncodeTo64UTF8: inverting the same even positions again gives back each byte,
        /// since applying ~ twice yields the same value. Returns null when the input is not valid
        /// Base64.
        /// </summary>
        public string DecodeFrom64(string m_enc)
        {
            byte[] encodedDataAsBytes;
            try
            {
                encodedDataAsBytes = System.Convert.FromBase64String(m_enc);
            }
            catch(Exception x)
            {
                return null;
            }

            for (int i = 0; i < encodedDataAsBytes.Length; i++)
            {
                byte b = (byte)~encodedDataAsBytes[i];
                encodedDataAsBytes[i] = b;
                i++;
            }

            string returnValue =
               System.Text.Encoding.UTF8.GetString(encodedDataAsBytes);
            return returnValue;
        }

        /// <summary>
        /// Reads a whole file as an array of byte, int or long, choosing the branch by the type's
        /// short name; any other T yields null. Returns null when the file cannot be opened, when
        /// memory cannot be reserved, or when an IOException occurs while reading.
        /// </summary>
        public T[] GetBytesFromFile<T>(string fullFilePath)
        {
            T[] bytes = null;

            BinaryReader br = null;
            try
            {
                br = new BinaryReader(File.Open(fullFilePath, FileMode.Open));
            }
            catch (Exception x)
            {
                // br is still null here, since File.Open threw before the reader was constructed.
                if (br != null) br.Close();
                return null;
            }
            try
            {
                // Reserves one megabyte per full million bytes of file size, so files under
                // 1,000,000 bytes reserve nothing and a 2,500,000-byte file reserves 2.
                // MemoryFailPoint throws InsufficientMemoryException up front when that much is
                // not available.
                int sizeInMegabytes = Convert.ToInt32(br.BaseStream.Length / 1000000);
                if (sizeInMegabytes > 0) this.memFailPoint = new MemoryFailPoint(sizeInMegabytes); 
            }
            catch (InsufficientMemoryException x)
            {
                if (this.memFailPoint != null)
                {
                    this.memFailPoint.Dispose();
                }
                br.Close();
                return null;
            }
            try
            {
                long i = 0;
                long len = 0;
                string TypeName = typeof(T).Name;
                switch (TypeName)
                {
                    case "Byte":
                        len = br.BaseStream.Length;
                        byte[] returnBytes = new byte[len];
                        while (i < len)
                        {
                            returnBytes[i] = br.ReadByte();
                            i += 1;
                        }
                        // The cast through object turns the concrete array into T[]; it holds only
                        // because the switch has matched T to byte.
                        bytes = (T[])(object)returnBytes;
                        break;
                    case "Int32":
                        // Trailing bytes that do not fill a whole value are ignored: a 10-byte
                        // file yields 2 ints and leaves 2 bytes unread.
                        len = br.BaseStream.Length/4;
                        int[] returnInt = new int[len];
                        while (i < len)
                        {
                            returnInt[i] = br.ReadInt32();
                            i += 1;
                        }
                        bytes = (T[])(object)returnInt;
                        break;
                    case "Int64":
                        // The same rule applies to longs: only whole 8-byte values are read, in
                        // the little-endian order BinaryReader uses.
                        len = br.BaseStream.Length / 8;
                        long[] returnLongs = new long[len];
                        while (i < len)
                        {
                            returnLongs[i] = br.ReadInt64();
                            i += 1;
                        }
                        bytes = (T[])(object)returnLongs;
                        break;
                    default:
                        bytes = null;
                        break;
                }
            }
            catch (IOException x)
            {
                bytes = null;
            }
            finally
            {
                // Closing the reader also closes the stream opened by File.Open.
                if (br != null) br.Close();
                // The reservation is needed only while the file is read.
                if (this.memFailPoint != null) this.memFailPoint.Dispose();
            }
            return bytes;
        }
        /// <summary>
        /// Treats the file as in use when it cannot be opened for read and write with no sharing.
        /// Any IOException counts, so a missing file also returns true; other exceptions, such as
        /// access denied, are not caught.
        /// </summary>
        public bool IsFileinUse(FileInfo file)
        {
            FileStream stream = null;
            bool returnValue = false;
            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                returnValue = true;
            }
            finally 
            {
                if (stream != null) stream.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Reads the first six longs (48 bytes) and returns the sixth, at byte offset 40, which
        /// Delete and Delete_one compare with usbKey. A file shorter than 48 bytes raises
        /// EndOfStreamException, an IOException, so the result is -1.
        /// </summary>
        public long Get48BytesFromFile(string fullFilePath)
        {
            long returnValue;
            BinaryReader br = null;
            try
            {
                br = new BinaryReader(File.Open(fullFilePath, FileMode.Open));
                long i = 0;
                long len = 0;
                len = 6;
                long[] returnInt = new long[len];
                while (i < len)
                {
                    returnInt[i] = br.ReadInt64();
                    i += 1;
                }
                returnValue = returnInt[5];
            }
            catch (IOException x)
            {
                returnValue = -1;
            }
            finally
            {
                if (br != null) br.Close();
            }
            return returnValue;
        }
        /// <summary>
        /// Writes an array of byte, int or long to a file, replacing any existing file because of
        /// FileMode.Create. Returns false for any other element type, after the file has already
        /// been created empty, and also on an IOException.
        /// </summary>
        public bool SaveBytes<T>(string FileName, T[] Data)
        {
            bool returnValue = true;
            long bytesWritten = 0;
            FileStream fs = null;
            BinaryWriter wr = null;
            try
            {
                fs = new FileStream(FileName, FileMode.Create);
                wr = new BinaryWriter(fs);
                string TypeName = typeof(T).Name;
                int i;
                switch (TypeName)
                {
                    case "Byte":
                        wr.Write((byte[])(object)Data, 0, Data.Length);
                        break;
                    case "Int32":

                        int[] iData = (int[])(object)Data;
                        bytesWritten = 0;
                        foreach (int X in iData)
                        {
                            i = X;
                            wr.Write(i);
                            bytesWritten++;
                        }
                        break;
                    case "Int64":
                        long[] lData = (long[])(object)Data;
                        bytesWritten = 0;
                        foreach (long Y in lData)
                        {
                            long i6 = Y;
                            wr.Write(i6);
                            bytesWritten++;
                        }
                        break;
                    default:
                        returnValue = false;
                        break;
                }
            }
            catch (IOException x)
            {
                returnValue = false;
            }
            finally
            {
                // Closing the writer also closes fs; closing an already closed FileStream again
                // does nothing.
                if (wr != null)
                {
                    wr.Close();
                    fs.Close();
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Decrypts one file described by a StruRestoreFile, writes the plaintext to its
        /// restoreFullName, and then maps Decrypt's code to a message. An empty result means
        /// success.
        /// </summary>
        public string ProcessFile_restore(object struRestoreFile)
        {
            string fileNameNotFound = "", fileReadError = "", fileDecryptFailed = "", allTwoFilesNotFound = "", fileRestoreComplete = "",fileDeletedFromSourceFolder="",restoreFolderNotFound="",fileMissinOrRemove="",fileUploadingToCloud_restore="";
            // Only languages 0 and 1 set messages; any other value leaves every message empty.
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    fileNameNotFound = " Wrong USB.";
                    fileReadError = " Read File Wrong.";
                    fileDecryptFailed = " Decryption failed.";
                    allTwoFilesNotFound = " Miss encrypted file.";
                    fileRestoreComplete = " Decryption completed";
                    fileDeletedFromSourceFolder = " File not Existed.";
                    restoreFolderNotFound = " Restore Folder not Existed.";
                    fileMissinOrRemove = " Decryption failed.";
                    fileUploadingToCloud_restore = " File is uploading to cloud. Decryption later.";
                    break;
                case 1:
                    fileNameNotFound = " USB 错。";
                    fileReadError = " 读文档出错。";
                    fileDecryptFailed = " 解密失败。";
                    allTwoFilesNotFound = " 加密文档丢失。";
                    fileRestoreComplete = " 解密完成。";
                    fileDeletedFromSourceFolder = " 文档不存在。";
                    restoreFolderNotFound = " 恢复文件夹不存在。";
                    fileMissinOrRemove = " 解密失败。";
                    fileUploadingToCloud_restore = " 文件正在上传至云。上传结束后重新解密。";
                    break;
            }
            StruRestoreFile restoreFile = struRestoreFile as StruRestoreFile;

            // applyCheck is passed to Decrypt as textOnly, so false makes Decrypt write the
            // restored file.
            bool applyCheck = false;
            byte[] x_original;
            int decrypt = 0;
            // One-to-one mode keeps all shares in a single file, so only the first name is used;
            // otherwise all three share files are read.
            if (GlobalVar.isOneToOne)
                decrypt = this.Decrypt( restoreFile.elrorenFullNames[0], restoreFile.restoreFullName, restoreFile.split, restoreFile.maxFolderNo, applyCheck, out x_original,true);
            else
                decrypt = this.Decrypt(restoreFile.elrorenFullNames, restoreFile.restoreFullName, restoreFile.split, restoreFile.maxFolderNo, applyCheck, out x_original,true);
            string returnString = "";
            string restoreFileDir = Path.GetDirectoryName(restoreFile.restoreFullName);
            string restoreFileName = Path.GetFileName(restoreFile.restoreFullName);
            string elrorenName = Path.GetFileNameWithoutExtension(restoreFile.elrorenFullNames[0]);
            // Drops the extension and then the two-character "_k" suffix, so a stem "a.txt_0"
            // gives "a.txt" for the messages.
            elrorenName = elrorenName.Substring(0, elrorenName.Length - 2);
            // Codes -1, -2, -5 and -6 are prefixed with the source name, -7 with the restore
            // folder and -9 with the restore file name; -3 and -4 carry no name.
            switch (decrypt)
            {
                case -1://decryption failed
                    returnString = elrorenName + fileDecryptFailed;
                    break;
                case -2://unable to read encrypted file
                    returnString = elrorenName + fileUploadingToCloud_restore + fileReadError;
                    break;
                case -3://fail to read usbkey
                    returnString = fileNameNotFound;
                    break;
                case -4://miss any encrypted file
                    returnString = allTwoFilesNotFound;
                    break;
                case 0://successfully dycrypt; an empty string tells the caller to go on
                    returnString = "";
                    break;
                case -5://decrypt failed
                    returnString = elrorenName + fileDecryptFailed;
                    break;
                case -6://local file has been deleted from the sourcefolder
                    returnString = elrorenName + fileDeletedFromSourceFolder;
                    break;
                case -7://local folder has been deleted from the sourcefolder
                    returnString = restoreFileDir + restoreFolderNotFound;
                    break;
                case -9://unable to write to destinated file
                    returnString = restoreFileName + fileUploadingToCloud_restore + fileDecryptFailed;
                    break;
            }
            return returnString;
        }
        /// <summary>
        /// Decrypts into memory only: textOnly is true and the restore path is empty, so nothing is
        /// written and the plaintext comes back in x_original. Unlike the other overload, success
        /// returns the completed message rather than an empty string.
        /// </summary>
        public string ProcessFile_restore(string[] elrorenFullNames, out byte[] x_original)
        {

            string fileNameNotFound = "", fileReadError = "", fileDecryptFailed = "", elrorenFileNotFoundError = "", fileRestoreComplete = "", fileDeletedFromSourceFolder = "", restoreFolderNotFound = "", fileMissinOrRemove = "", fileUploadingToCloud_restore = "";
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    fileNameNotFound = " Wrong USB.";
                    fileReadError = " Read File Wrong.";
                    fileDecryptFailed = " Decryption failed.";
                    elrorenFileNotFoundError = " Miss encrypted file.";
                    fileRestoreComplete = " Decryption completed";
                    fileDeletedFromSourceFolder = " File not Existed.";
                    restoreFolderNotFound = " Restore Folder not Existed.";
                    fileMissinOrRemove = " Decryption failed.";
                    fileUploadingToCloud_restore = " File is uploading to cloud. Decryption later.";
                    break;
                case 1:
                    fileNameNotFound = " USB 错。";
                    fileReadError = " 读文档出错。";
                    fileDecryptFailed = " 解密失败。";
                    elrorenFileNotFoundError = " 加密文档丢失。";
                    fileRestoreComplete = " 解密完成。";
                    fileDeletedFromSourceFolder = " 文档不存在。";
                    restoreFolderNotFound = " 恢复文件夹不存在。";
                    fileMissinOrRemove = " 解密失败。";
                    fileUploadingToCloud_restore = " 文件正在上传至云。上传结束后重新解密。";
                    break;
            }
            int decrypt=0;
            if (GlobalVar.isOneToOne)
                decrypt = this.Decrypt( elrorenFullNames[0], "", GlobalVar.SPLITNUM, 0, true, out x_original,true);
            else
                decrypt = this.Decrypt( elrorenFullNames, "", GlobalVar.SPLITNUM, 0, true, out x_original,true);
            string returnString = "";
            string elrorenName = Path.GetFileNameWithoutExtension(elrorenFullNames[0]);
            elrorenName = elrorenName.Substring(0, elrorenName.Length - 2);
            switch (decrypt)
            {
                case -1://decryption failed
                    returnString = elrorenName + fileDecryptFailed;
                    break;
                case -2://unable to read encrypted file
                    returnString = elrorenName + fileUploadingToCloud_restore + fileReadError;
                    break;
                case -3://fail to read usbkey
                    returnString = fileNameNotFound;
                    break;
                case -4://miss any encrypted file
                    returnString = elrorenFileNotFoundError;
                    break;
                case 0://successfully dycrypt
                    returnString = fileRestoreComplete;
                    break;
                case -5://decrypt failed
                    returnString = elrorenName + fileDecryptFailed;
                    break;
                case -6://the encrypted file has been deleted from the sourcefolder
                    returnString = elrorenName + fileDeletedFromSourceFolder;
                    break;
                case -9://unable to write to destinated file
                    returnString = fileUploadingToCloud_restore + fileDecryptFailed;
                    break;
             }
            return returnString;
        }
        /// <summary>
        /// Encrypts the source file named in a StruFile into its share files through the shared
        /// GlobalVar.utility instance, then maps the code to a message. Code 0 yields an empty
        /// string and, when delsource is true, deletes the source; File.Delete exceptions are not
        /// caught.
        /// </summary>
        public string Process_Encrypt(object struFile,bool delsource = false)
        {
            string spaceError = "", fileTooBig = "", fileReadError = "", fileEncryptedFaile = "", filenameDuplicate = "", fileEncryptSuccess = "",
                fileMissingOrRemove="",fileUploadingToCloud_encrypt="";
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    spaceError = " File too big.";
                    fileTooBig = " Read source file failed.";
                    fileReadError = " Directory not existed. Encrypt failed.";
                    filenameDuplicate = " Name duplicate.";
                    fileEncryptSuccess = " Encryption completed.";
                    fileEncryptedFaile = " Enpryption failed.";
                    fileUploadingToCloud_encrypt = " File is uploading to cloud. Encrypt later.";
                    break;
                case 1:
                    spaceError = " 文件太大。";
                    fileTooBig = " 读文档失败。";
                    fileReadError = " 目录不存在，加密失败。";
                    filenameDuplicate = " 名字重复。";
                    fileEncryptSuccess = " 加密完成。";
                    fileEncryptedFaile = " 加密失敗。";
                    fileUploadingToCloud_encrypt = " 文件正在上传至云。上传结束后重新加密。";
                    break;
            }
  
            StruFile file = struFile as StruFile;
            int encrypt;
            if (GlobalVar.isOneToOne)
                encrypt = GlobalVar.utility.Encrypt_one(file.fileFullName, file.elrorenFullNames, file.split, null, true);
            else
                encrypt = GlobalVar.utility.Encrypt(file.fileFullName, file.elrorenFullNames, file.split, null, true);
            string sourceFileName = file.fileFullName;
            string destiFolder = Path.GetDirectoryName(file.elrorenFullNames[0]);
            string destiFileName = Path.GetFileNameWithoutExtension(file.elrorenFullNames[0]);
            // Drops the extension and the "_k" suffix from share 0's name for use in the messages.
            destiFileName = destiFileName.Substring(0, destiFileName.Length - 2);
            string retString = "";
            // Codes: -1 the engine or the usbKey parse threw, -2 the source could not be read, -3
            // the engine returned nothing, -4 a target folder is missing, -5 a share is locked or
            // could not be saved.
            switch (encrypt)
            {
                case -1:
                    retString = destiFileName + spaceError;
                    break;
                case -2:
                    retString = destiFileName + fileTooBig;
                    break;
                case -3:
                    retString = destiFileName + fileUploadingToCloud_encrypt;
                    break;
                case -4:
                    retString = destiFolder + fileReadError;
                    break;
                case -5:
                    retString = destiFileName + fileUploadingToCloud_encrypt + fileEncryptedFaile;
                    break;
                default:
                    if (delsource)
                    {
                        File.Delete(sourceFileName);
                    }
                    break;
            }
            return retString;
        }
        /// <summary>
        /// Encrypts bytes held in memory instead of a source file, with splitNum fixed to
        /// GlobalVar.SPLITNUM; success gives an empty string and nothing is deleted.
        /// </summary>
        public string Process_Encrypt(string[] elrorenFullNames, byte[] bytes)
        {
            string spaceError = "", fileTooBig = "", fileReadError = "", fileEncryptedFaile = "", filenameDuplicate = "", fileEncryptSuccess = "", elrorenFileDuplicate = "",
                fileMissingOrRemove = "",fileUploadingToCloud_encrypt="";
            switch (GlobalVar.lanGuage)
            {
                case 0:
                    spaceError = " File too big.";
                    fileTooBig = " Read source file failed.";
                    fileReadError = " Directory not existed. Encrypt failed.";
                    filenameDuplicate = " Name duplicate.";
                    fileEncryptSuccess = " Encryption completed.";
                    fileEncryptedFaile = " Enpryption failed.";
                    fileUploadingToCloud_encrypt = " File is uploading to cloud. Encrypt later.";
                    break;
                case 1:
                    spaceError = " 文件太大。";
                    fileTooBig = " 读文档失败。";
                    fileReadError = " 目录不存在，加密失败。";
                    filenameDuplicate = " 名字重复。";
                    fileEncryptSuccess = " 加密完成。";
                    fileEncryptedFaile = " 加密失敗。";
                    fileUploadingToCloud_encrypt = " 文件正在上传至云。上传结束后重新加密。";
                    break;
            }
            int encrypt;
            if (GlobalVar.isOneToOne)
                encrypt = Encrypt_one("", elrorenFullNames, GlobalVar.SPLITNUM, bytes, true);
            else
                encrypt = Encrypt("", elrorenFullNames, GlobalVar.SPLITNUM, bytes, true);
            string destiFolder = Path.GetDirectoryName(elrorenFullNames[0]);
            string destiFileName = Path.GetFileNameWithoutExtension(elrorenFullNames[0]);
            destiFileName = destiFileName.Substring(0, destiFileName.Length - 2);
            string retString = "";
            switch (encrypt)
            {
                case -1:
                    retString = destiFileName + spaceError;
                    break;
                case -2:
                    retString = destiFileName + fileTooBig;
                    break;
                case -3:
                    retString = destiFileName + fileUploadingToCloud_encrypt;
                    break;
                case -4:
                    retString = destiFolder + fileReadError;
                    break;
                case -5:
                    retString = destiFileName + fileUploadingToCloud_encrypt + fileEncryptedFaile;
                    break;
            }
            return retString;
        }

        #region encrypt
        /// <summary>
        /// Encrypts into one file that holds every share. Returns 0 on success, -4 when the target
        /// folder is missing, -2 when the source cannot be read, -1 when parsing usbKey or the
        /// engine throws, -3 when the engine gives no result, and -5 when saving fails.
        /// </summary>
        public int Encrypt_one(string fullName, string[] elrorenFullNames, int splitNum, byte[] single1 = null, bool isCheckUSBKey=true)
        {
            string[] HdestiDiretory = new string[3];
            int returnValue = 0;

            //check if target directory exist
            HdestiDiretory[0] =  elrorenFullNames[0].Substring(0, elrorenFullNames[0].Length - Path.GetFileName(elrorenFullNames[0]).Length - 1);

            //get sourcefile Name
            string sourceFileName = Path.GetFileName(fullName);

            // The folder is the full name minus the file name and its separator, so "D:\S1\a_0.x"
            // gives "D:\S1".
            if (!Directory.Exists( HdestiDiretory[0]))
            {
                return -4;
            }

            //read file bytes
            returnValue = 0;
            // A caller that passes bytes skips reading fullName, which may then be empty.
            if (single1 == null)
            {
                single1 = GetBytesFromFile<byte>(fullName);
                if (single1 == null)
                {
                    return -2;
                }
            }

            byte[] x = null;

            // With a password set, the data is first AES-encrypted under the UTF-8 bytes of the
            // string returned by AES.AES.Sha256Hash; Decrypt applies the same steps with
            // GlobalVar.AESPass1 to undo it.
            if (GlobalVar.AESPass1 != "")
            {
                string sha256 = AES.AES.Sha256Hash(GlobalVar.AESPass1);
                AESPass = Encoding.UTF8.GetBytes(sha256);
                x = AES.AES.AES_Encrypt(single1,AESPass);
            }
            else
                x = single1;
            long l1 = x.Length;
            long[][] returnInt = null;
            long keyOriginal = 0;

            // keyOriginal stays 0 unless splitNum equals GlobalVar.SPLITNUM.
            if (splitNum == GlobalVar.SPLITNUM)
            {
                keyOriginal = Convert.ToInt64(KEY);
            }

            try
            {
                // Because usbKey is parsed inside the try, a non-numeric key returns -1 like an
                // engine failure. With isCheckUSBKey false, the engine gets zero for both numbers.
                long t1 = Convert.ToInt64(usbKey);
                if (isCheckUSBKey)
                    cELROREN.Encrypt(x, keyOriginal, t1, ref returnInt);
                else
                    cELROREN.Encrypt(x, 0, 0, ref returnInt);
            }
            catch (Exception x1)
            {
                return -1;
            }
            if (returnInt == null) return -3;
            long len3 = returnInt[0].Length;
            // Packs the shares into one array: all of share 0 including its six header longs, then
            // the bodies of shares 1 and 2 without their headers, then len3 - 6 zero longs. With
            // len3 = 10 the array has 22 longs: share 0 at 0..9, share 1 body at 10..13, share 2
            // body at 14..17, and zeros at 18..21, which the single-file Decrypt reads back as a
            // fourth share.
            long[] tmpArrayLongs = new long[(len3 - 6) * 4 + 6];
            for (long i = 0; i < len3; i++)
                tmpArrayLongs[i] = returnInt[0][i];
            for (long i = 0; i < len3 - 6; i++)
                tmpArrayLongs[i + len3] = returnInt[1][i + 6];
            for (long i = 0; i < len3 - 6; i++)
                tmpArrayLongs[i + len3 + len3 - 6] = returnInt[2][i + 6];

            if (!SaveBytes<long>(elrorenFullNames[0], tmpArrayLongs))
            {
                return -5;
            }
            return returnValue;
        }
        /// <summary>
        /// Encrypts into three share files, one per root, returning the same codes as Encrypt_one,
        /// where -5 also covers a locked existing set. KEY is parsed outside the try, so a
        /// non-numeric KEY throws to the caller instead of returning -1.
        /// </summary>
        public int Encrypt(string fullName, string[] elrorenFullNames, int splitNum, byte[] single1 = null, bool isCheckUSBKey=true)
        {
            // The lock check runs only when share 0 already exists. IsFileLocked also reports a
            // missing file as locked, so a set with share 0 present but share 1 or 2 absent
            // returns -5.
            if (File.Exists(elrorenFullNames[0]))
            {
                for (int i = 0; i < 3; i++)
                {
                    if (IsFileLocked(elrorenFullNames[i]))
                    {
                        return -5;//file uploading to cloud, try later
                    }
                }
            }
            int returnValue = 0;


            //check if target directory exist 
            string[] HdestiDiretories = new string[3];
            // Each of the three target folders must exist; the first missing one stops the method
            // with -4 before anything is read.
            for (int i = 0; i < 3; i++)
            {
                HdestiDiretories[i] = elrorenFullNames[i].Substring(0, elrorenFullNames[i].Length - Path.GetFileName(elrorenFullNames[i]).Length - 1);
                if (!Directory.Exists(HdestiDiretories[i]))
                {
                    return -4;
                }
            }

            //read single encrypted file from sourceFile(fullpath)
            if (single1 == null)
            {
                single1 = GetBytesFromFile<byte>(fullName);
                if (single1 == null)
                {
                    return -2;
                }
            }

            byte[] x = null;

            if (GlobalVar.AESPass1 != "")
            {
                string sha256 = AES.AES.Sha256Hash(GlobalVar.AESPass1);
                AESPass = Encoding.UTF8.GetBytes(sha256);
                x = AES.AES.AES_Encrypt(single1,AESPass);
            }
            else
                x = single1;

            long l1 = x.Length;
            long[][] returnInt = null;
            long keyOriginal = 0;

            keyOriginal = Convert.ToInt64(KEY);

            try
            {
                long t1 = Convert.ToInt64(usbKey);
                if (isCheckUSBKey)
                    cELROREN.Encrypt(x, keyOriginal, t1, ref returnInt);
                else
                    cELROREN.Encrypt(x,0,0, ref returnInt);
            }
            catch (Exception x1)
            {
                return -1;
            }
            if (returnInt == null) return -3;
            //save encrypted files
            if (!SaveBytes<long>(elrorenFullNames[2], returnInt[2]))
            {
                return -5;
            }
            if (!SaveBytes<long>(elrorenFullNames[1], returnInt[1]))
            {
                return -5;
            }
            if (!SaveBytes<long>(elrorenFullNames[0], returnInt[0]))
            {
                return -5;
            }
            return returnValue;
        }
        #endregion
        #region decrypt 
        /// <summary>
        /// Unpacks a single-file share set, rebuilds the plaintext, and writes it to
        /// restoreFullName unless textOnly is true. Returns 0, -7 when a non-empty restore path has
        /// no folder, -6 when the share file is gone, -2 when it cannot be read, -1 when the engine
        /// throws or AES gives null, -3 when the engine returns nothing, and -9 when writing fails.
        /// </summary>
        public int Decrypt(string elrorenFileName, string restoreFullName, int splitNum, int maxFolderNo, bool textOnly, out byte[] x_original, bool isCheckUSBKey)
        {
            if (restoreFullName != "" && !Directory.Exists(Path.GetDirectoryName(restoreFullName)))
            {
                x_original = null;
                return -7; //targetDirecotry not found
            }

            if (!File.Exists(elrorenFileName))
            {
                x_original = null;
                return -6; //source file been deleted
            }
            x_original = null;
            int valid = 0;
            int keyShare = -1;
            // When splitNum is GlobalVar.SPLITNUM, share 3 is left with its header as stored;
            // otherwise keyShare is -1 and all four headers are unpacked.
            if (splitNum == GlobalVar.SPLITNUM) keyShare = 3;
            long[][] Y = new long[4][];
            long len = 0;
            long[] X = GetBytesFromFile<long>(elrorenFileName);
            if (X == null) return -2;
            // Reverses Encrypt_one's layout. For 22 longs, len3 = (22 - 6) / 4 = 4 and len2 = 10,
            // so Y[0] takes X[0..9] and Y[1], Y[2] and Y[3] take the bodies X[10..13], X[14..17]
            // and X[18..21].
            long len3 = (X.Length - 6) / 4;
            long len2 = (X.Length - 6) / 4+6;
            Y[0] = new long[len2];
            Y[1] = new long[len2];
            Y[2] = new long[len2];
            Y[3] = new long[len2];

            for (long i = 0; i < len2; i++)
                Y[0][i] = X[i];
            for (long i = 6; i < len2; i++)
                Y[1][i] = X[i - 6 + len2];
            for (long i = 6; i < len2; i++)
                Y[2][i] = X[i - 6 + len2 + len3];
            for (long i = 6; i < len2; i++)
                Y[3][i] = X[i - 6 + len2 + len3 + len3];

            // Each share gets a copy of the six header longs from share 0, so all four begin with
            // the same header.
            for (int i = 0; i < 6; i++)
            {
                Y[1][i] = X[i];
                Y[2][i] = X[i];
                Y[3][i] = X[i];
            }

            long[] ret = new long[4];
            long[] constArray = { cELROREN.Const1, cELROREN.Const2, cELROREN.Const3, cELROREN.Const4 };
            long tPassword;
            long keyOriginal;
            if (isCheckUSBKey)
            {
                // These parses sit outside any try, so a non-numeric usbKey or KEY throws to the
                // caller.
                tPassword = Convert.ToInt64(usbKey);
                keyOriginal = Convert.ToInt64(KEY);
            }
            else
            {
                tPassword = 0;
                keyOriginal = 0;
            }


            // For each share other than keyShare, header longs 0..3 become ((value - Const_j) <<
            // 8) plus byte 4 - j of header long 4 in little-endian order. Long 4 itself is not
            // changed, so every j reads the same bytes; a stored Const1 + 5 with byte 4 equal to 2
            // gives (5 << 8) + 2 = 1282. ret keeps the last processed share's values, and its
            // first three are the row lengths of r.
            for (int i = 0; i < 4; i++)
            {
                if (i != keyShare)
                {
                    len = Y[i].Length;
                    for (int j = 0; j < 4; j++)
                    {
                        byte[] bytes = BitConverter.GetBytes(Y[i][4]);
                        Y[i][j] -= constArray[j];
                        Y[i][j] = Y[i][j] << 8;
                        Y[i][j] += bytes[4 - j];
                        ret[j] = Y[i][j];
                    }
                }
            }
            //
            //decrypt
            //
            byte[,] r = null;
            try
            {
                // Clearing the references lets the share arrays be collected before the output
                // buffers are built.
                cELROREN.Decrypt(Y, tPassword, ref r, isCheckUSBKey);
                Y[0] = null;
                Y[1] = null;
                Y[2] = null;
                Y[3] = null;
                Y = null;
            }
            catch (Exception x1)
            {
                return -1;
            }
            if (r == null) return -3;

            // Concatenates rows 0, 1 and 2 of r, taking ret[0], ret[1] and ret[2] bytes from each;
            // with lengths 3, 2 and 1 the output is six bytes long.
            byte[] returnBytes = new byte[ret[0] + ret[1] + ret[2]];
            for (long i = 0; i < ret[0]; i++)
                returnBytes[i] = r[0, i];
            for (long i = 0; i < ret[1]; i++)
                returnBytes[i + ret[0]] = r[1, i];
            for (long i = 0; i < ret[2]; i++)
                returnBytes[i + ret[0] + ret[1]] = r[2, i];

            // Undoes the AES layer added at encryption; a null result from AES.AES.AES_Decrypt is
            // reported as -1.
            if(GlobalVar.AESPass1!= "")
            {
                string sha256 = AES.AES.Sha256Hash(GlobalVar.AESPass1);
                AESPass = Encoding.UTF8.GetBytes(sha256);
                x_original = AES.AES.AES_Decrypt(returnBytes, AESPass);
                if (x_original == null) return -1;
            }
            else
                x_original= returnBytes;
            //restore the decrypted bytes to file
            if (textOnly)
            {
            }
            else
            {
                FileStream destFile = null;
                BinaryWriter bw = null;
                try
                {
                    // Any failure opening or writing the restore file returns -9, and the finally
                    // block still closes whatever was opened.
                    destFile = new FileStream(restoreFullName, FileMode.Create, FileAccess.Write, FileShare.None);
                    bw = new BinaryWriter(destFile);
                    bw.Write(x_original, 0, x_original.Length);
                }
                catch
                {
                    return -9;
                }
                finally
                {
                    if (bw != null) bw.Close();
                    if (destFile != null) destFile.Close();
                }
            }

            return valid;
        }
        /// <summary>
        /// Reads the three share files, unpacks the headers of shares 0 to 2, adds an all-zero
        /// fourth share the length of share 0, and rebuilds the plaintext as the single-file
        /// overload does. Returns -4 when any share is missing, plus the same -7, -2, -1, -3 and -9
        /// codes.
        /// </summary>
        public int Decrypt(string[] HfileName, string restoreFullName, int splitNum, int maxFolderNo, bool textOnly, out byte[] x_original,bool isCheckUSBKey)
        {
            if (restoreFullName != "" && !Directory.Exists(Path.GetDirectoryName(restoreFullName)))
            {
                x_original = null;
                return -7; //targetDirecotry not found
            }
            int valid = 0;
            x_original = null;
            long[][] X = new long[4][];
            long len = 0;

            for (int i = 0; i < 3; i++)
            {
                if (!File.Exists(HfileName[i]))
                    return -4; //missingFile
            }

            for (int i = 0; i < 3; i++)
            {

                X[i] = GetBytesFromFile<long>(HfileName[i]);
                if (X[i] == null)
                    return -2;
            }

            // X[3] stays all zero, so the engine receives four arrays as in the single-file form.
            len = X[0].Length;
            X[3] = new long[len];
            long[] ret = new long[4];
            long[] constArray = { cELROREN.Const1, cELROREN.Const2, cELROREN.Const3, cELROREN.Const4 };
            long tPassword;
            long keyOriginal;

            // KEY is parsed outside the try, so a non-numeric KEY throws to the caller.
            keyOriginal = Convert.ToInt64(KEY);
            // Only header longs 0..2 of shares 0..2 are unpacked here, by the same formula as the
            // single-file overload; ret[0..2] end up holding share 2's values.
            for (int i = 0; i < 3; i++)
            {
                len = X[i].Length;
                for (int j = 0; j < 3; j++)
                {
                    byte[] bytes = BitConverter.GetBytes(X[i][4]);
                    X[i][j] -= constArray[j];
                    X[i][j] = X[i][j] << 8;
                    X[i][j] += bytes[4 - j];
                    ret[j] = X[i][j];
                }
            }
            //
            //decrypt
            //
            byte[,] r = null;
            try
            {
                if (isCheckUSBKey)
                {
                    // Parsing usbKey inside the try turns a non-numeric key into -1.
                    tPassword = Convert.ToInt64(usbKey);
                }
                else
                {
                    tPassword = 0;
                }
                cELROREN.Decrypt(X, tPassword, ref r, isCheckUSBKey);
                X[0] = null;
                X[1] = null;
                X[2] = null;
                X[3] = null;
                X = null;
            }
            catch (Exception x1)
            {
                return -1;
            }
            if (r == null) return -3;

            byte[] returnBytes = new byte[ret[0] + ret[1] + ret[2]];
            for (long i = 0; i < ret[0]; i++)
                returnBytes[i] = r[0, i];
            for (long i = 0; i < ret[1]; i++)
                returnBytes[i + ret[0]] = r[1, i];
            for (long i = 0; i < ret[2]; i++)
                returnBytes[i + ret[0] + ret[1]] = r[2, i];

            if (GlobalVar.AESPass1 != "")
            {
                string sha256 = AES.AES.Sha256Hash(GlobalVar.AESPass1);
                AESPass = Encoding.UTF8.GetBytes(sha256);
                x_original = AES.AES.AES_Decrypt(returnBytes, AESPass);
                if (x_original == null) return -1;
            }
                else
                x_original = returnBytes;

            //restore the decrypted bytes to file
            if (textOnly)
            {
            }
            else
            {
                FileStream destFile = null;
                BinaryWriter bw = null;
                try
                {
                    destFile = new FileStream(restoreFullName, FileMode.Create, FileAccess.Write, FileShare.None);
                    bw = new BinaryWriter(destFile);
                    bw.Write(x_original, 0, x_original.Length);
                }
                catch
                {
                    return -9;
                }
                finally
                {
                    if (bw != null) bw.Close();
                    if (destFile != null) destFile.Close();
                }
            }
            return valid;
        }
        #endregion
        #region delete file
        /// <summary>
        /// Deletes a single share file only when its sixth header long equals usbKey. Returns -2 on
        /// a mismatch or an unreadable header, -1 when File.Delete throws, and 0 otherwise.
        /// </summary>
        public int Delete_one(string elrorenFullName)
        {
            long usbKeyFromFile = 0;

            usbKeyFromFile = Get48BytesFromFile(elrorenFullName);

            if (usbKeyFromFile == -1 || usbKeyFromFile != Convert.ToInt64(usbKey))
            {
                return -2;
            }
            else
                try
                {
                    File.Delete(elrorenFullName);
                }
                catch
                {
                    return -1;
                }
            return 0;
        }
        /// <summary>
        /// Refuses with -1 when any of the three files is locked or missing. Each file is then
        /// checked against usbKey and deleted in turn, so a mismatch on share 1 returns -2 after
        /// share 0 is already gone; File.Delete exceptions are not caught here.
        /// </summary>
        public int Delete(string[] elrorenFullNames)
        {
            long usbKeyFromFile = 0;

            for (int i = 0; i < 3; i++)
            {
                if (IsFileLocked(elrorenFullNames[i]))
                {
                    return -1;//file uploading to cloud, try later
                }
            }
            for (int i = 0; i < 3; i++)
            {
                usbKeyFromFile = 0;
                string HfileName = elrorenFullNames[i];
                usbKeyFromFile = Get48BytesFromFile(HfileName);

                if (usbKeyFromFile == -1 || usbKeyFromFile != Convert.ToInt64(usbKey))
                {
                    return -2;
                }

                File.Delete(elrorenFullNames[i]);
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// Copies the string's UTF-16 code units into bytes, two per char in the machine's byte
        /// order, so on little-endian machines "Ab" becomes 41 00 62 00. GetString reverses this,
        /// and writeContact and SaveSnList store text in this form.
        /// </summary>
        public byte[] GetBytes(string str)
        {
            byte[] bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// An odd-length array makes BlockCopy throw, because the char buffer holds only
        /// bytes.Length / 2 chars.
        /// </summary>
        public string GetString(byte[] bytes)
        {
            char[] chars = new char[bytes.Length / sizeof(char)];
            System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);
        }

        /// <summary>
        /// Joins cells with "," and rows with ";", dropping the final ";", so [["a","b"],["c"]]
        /// gives "a,b;c". An empty outer array throws at Matrix[0], and cells containing "," or ";"
        /// cannot be separated again.
        /// </summary>
        public string Matrix_to_String(string[][] Matrix)
        {
            int rows = Matrix.Length;
            int cols = Matrix[0].Length;

            string Str1 = "";
            for (int i = 0; i < rows; i++)
            {
                // join the current array elements separated by ','
                // and store result in output
                Str1 += string.Join(",", Matrix[i]);
                //add array separator
                Str1 += ";";
            }
            return Str1.Substring(0, Str1.Length - 1);
        }
        /// <summary>
        /// Splits by ";" and then by ",", then sorts rows by their first cell, so "c,1;a,2" yields
        /// [["a","2"],["c","1"]] and the input row order is not kept. An empty input gives one row
        /// holding one empty string.
        /// </summary>
        public string[][] String_to_Matrix(string Str2)
        {
            //first split them with ';'
            string[] lstRows = Str2.Split(';');
            int numRows = lstRows.Length;
            if (numRows == 0) return null;
            string[] tmpStr = null;

            string[][] tmpStrings = new string[numRows][];
            for (int i = 0; i < numRows; i++)
            {
                tmpStr = lstRows[i].Split(',');
                tmpStrings[i] = tmpStr;
            }
            Sort<string>(tmpStrings, 0);
            return tmpStrings;
        }
        /// <summary>
        /// Sorts rows in place by column col with the default comparer, which is culture-sensitive
        /// for strings. Array.Sort is not stable, so rows with equal keys may swap, and a row
        /// shorter than col + 1 cells throws.
        /// </summary>
        static void Sort<T>(T[][] data, int col)
        {
            Comparer<T> comparer = Comparer<T>.Default;
            Array.Sort(data, (x, y) => comparer.Compare(x[col], y[col]));
        }
        /// <summary>
        /// Converts the domain after the first "@" to its ASCII (Punycode) form, then matches the
        /// whole address against the pattern case-insensitively. Returns false for a null or empty
        /// input, or when IdnMapping rejects the domain.
        /// </summary>
        public bool IsValidEmail(string strIn)
        {
            invalid = false;
            if (String.IsNullOrEmpty(strIn))
                return false;

            // Use IdnMapping class to convert Unicode domain names.
            strIn = strIn.Trim();
            strIn = Regex.Replace(strIn, @"(@)(.+)$", this.DomainMapper);
            if (invalid)
                return false;

            // Return true if strIn is in valid e-mail format.
            return Regex.IsMatch(strIn, @"^(?("")(""[^""]+?""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9]{2,17}))$",
                   RegexOptions.IgnoreCase);
        }
        /// <summary>
        /// Match evaluator for IsValidEmail: group 1 is the "@" and group 2 the domain. On an
        /// ArgumentException it sets invalid and returns the domain unchanged.
        /// </summary>
        private string DomainMapper(Match match)
        {
            // IdnMapping class with default property values.
            IdnMapping idn = new IdnMapping();

            string domainName = match.Groups[2].Value;
            try
            {
                domainName = idn.GetAscii(domainName);
            }
            catch (ArgumentException)
            {
                invalid = true;
            }
            return match.Groups[1].Value + domainName;
        }
        /// <summary>
        /// Reports a file as locked when it cannot be opened for reading with no sharing. Encrypt
        /// and Delete stop early when it returns true; access-denied errors are not IOExceptions
        /// and propagate to the caller.
        /// </summary>
        public bool IsFileLocked(string fileFullPath)
        {
            FileInfo file = new FileInfo(fileFullPath);


            FileStream stream = null;

            try
            {
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }

        /// <summary>
        /// Any() stops at the first entry, so a large folder is not fully listed; a missing path
        /// throws DirectoryNotFoundException.
        /// </summary>
        public bool IsDirectoryEmpty(string path)
        {
            return !Directory.EnumerateFileSystemEntries(path).Any();
        }

        /// <summary>
        /// Overwrites the file with one line per string. Returns -1 after printing the exception
        /// message, and 0 on success.
        /// </summary>
        public int WriteToTextfile(string textFilePath, List<string> strings)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(textFilePath))
                {
                    foreach (string x in strings)
                        sw.WriteLine(x);
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine("Exception: " + exp.Message);
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Returns null both for an empty file and for a read failure, so callers cannot tell the
        /// two apart.
        /// </summary>
        public List<string> ReadFromTextfile(string textFilePath)
        {
            List<string> returnList = new List<string>();
            try
            {
                using (StreamReader sr = new StreamReader(textFilePath))
                {
                    string line = sr.ReadLine();
                    while (line != null)
                    {
                        returnList.Add(line);
                        line = sr.ReadLine();
                    }
                }
                if (returnList.Count == 0) return null;
                return returnList;
            }
            catch (Exception exp)
            {
                Console.WriteLine("Exception: " + exp.Message);
                return null;
            }
        }
        /// <summary>
        /// Keeps only ASCII letters and digits from sn and returns them as ASCII bytes, so "ab-12
        /// C" gives the bytes of "ab12C". When nothing remains, a one-element array is returned
        /// instead of an empty one; the builder's capacity of 40 does not limit the length.
        /// </summary>
        public byte[] SnToBytes(string sn)
        {
            string tStr = "";
            StringBuilder builder = new StringBuilder("", 40);
            string validStr = "abcdefghijklmnopqrstuvwxyz1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            for (int i = 0; i < sn.Length; i++)
            {
                if (validStr.Contains(sn.Substring(i, 1)))
                {
                    builder.Append(sn.Substring(i, 1));
                }
            }
            tStr = builder.ToString();
            if (tStr.Length == 0)
            {
                return new byte[1];
            }
            else
                return Encoding.ASCII.GetBytes(tStr);
        }

        /// <summary>
        /// Maps a tree node under the active root to the matching folders in the share roots. It
        /// keeps the part after the root chosen by GlobalVar.maxFolderNo, so root "D:\S0" and node
        /// "D:\S0\docs" give "\docs", and builds each share root by replacing the last character of
        /// H0_folder to H2_folder with 1, 2 or 3. Returns null when a required folder is missing;
        /// in one-to-one mode only index 0 is filled.
        /// </summary>
        public string[] GetNodeFullpaths(System.IO.DirectoryInfo nodeInfo)
        {
            string FullName = nodeInfo.FullName;
            string[] sourceFolderNames = new string[3];
            string[] destiFolders = new string[3];
            string nodeParentFolder = "";
            // A maxFolderNo outside 0..2 leaves the relative part empty, so the share roots
            // themselves are returned.
            switch (GlobalVar.maxFolderNo)
            {
                case 0:
                    nodeParentFolder = FullName.Substring(GlobalVar.utility.H0_folder.Length, FullName.Length - GlobalVar.utility.H0_folder.Length);
                    break;
                case 1:
                    nodeParentFolder = FullName.Substring(GlobalVar.utility.H1_folder.Length, FullName.Length - GlobalVar.utility.H1_folder.Length);
                    break;
                case 2:
                    nodeParentFolder = FullName.Substring(GlobalVar.utility.H2_folder.Length, FullName.Length - GlobalVar.utility.H2_folder.Length);
                    break;
            }
            if (GlobalVar.isOneToOne)
            {
                sourceFolderNames[0] = GlobalVar.utility.H0_folder.Substring(0, GlobalVar.utility.H0_folder.Length - 1) + "1";
                sourceFolderNames[1] = null;
                sourceFolderNames[2] = null;

                destiFolders[0] = sourceFolderNames[0] + nodeParentFolder;
                destiFolders[1] = null;
                destiFolders[2] = null;
            }
            else
            {
                sourceFolderNames[0] = GlobalVar.utility.H0_folder.Substring(0, GlobalVar.utility.H0_folder.Length - 1) + "1";
                sourceFolderNames[1] = GlobalVar.utility.H1_folder.Substring(0, GlobalVar.utility.H1_folder.Length - 1) + "2";
                sourceFolderNames[2] = GlobalVar.utility.H2_folder.Substring(0, GlobalVar.utility.H2_folder.Length - 1) + "3";

                destiFolders[0] = sourceFolderNames[0] + nodeParentFolder;
                destiFolders[1] = sourceFolderNames[1] + nodeParentFolder;
                destiFolders[2] = sourceFolderNames[2] + nodeParentFolder;
            }
            //check that the target folders exist
            if (GlobalVar.isOneToOne)
            {
                if (!Directory.Exists(destiFolders[0]))
                {
                    return null;
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    if (!Directory.Exists(destiFolders[i]))
                    {
                        return null;
                    }
                }
            }
            return destiFolders;
        }
        /// <summary>
        /// Builds the three share file names in the node's share folders by appending "\", the file
        /// name, "_0", "_1" or "_2", and CDGEXTENSION. Returns null when GetNodeFullpaths finds a
        /// folder missing.
        /// </summary>
        public string[] FileNameToELRORENFullName(System.IO.DirectoryInfo nodeInfo, string fileName)
        {
            string[] destiFolders = new string[3];
            destiFolders = GetNodeFullpaths(nodeInfo);
            if (destiFolders == null)
                return null;

            string[] elrorenFullNames = new string[3];

            elrorenFullNames[0] = destiFolders[0] + "\\" + fileName + "_0" + GlobalVar.utility.CDGEXTENSION;
            elrorenFullNames[1] = destiFolders[1] + "\\" + fileName + "_1" + GlobalVar.utility.CDGEXTENSION;
            elrorenFullNames[2] = destiFolders[2] + "\\" + fileName + "_2" + GlobalVar.utility.CDGEXTENSION;

            return elrorenFullNames;
        }
        /// <summary>
        /// Uses the same naming as FileNameToELRORENFullName for folders that are already resolved;
        /// nodefullpath must hold three entries.
        /// </summary>
        public string[] NodeFullPathToELRORENFullName(string[] nodefullpath, string fileName, bool isFileEncrypted = false)
        {
            string[] elrorenFullNames = new string[3];

            elrorenFullNames[0] = nodefullpath[0] + "\\" + fileName + "_0" + GlobalVar.utility.CDGEXTENSION;
            elrorenFullNames[1] = nodefullpath[1] + "\\" + fileName + "_1" + GlobalVar.utility.CDGEXTENSION;
            elrorenFullNames[2] = nodefullpath[2] + "\\" + fileName + "_2" + GlobalVar.utility.CDGEXTENSION;
            return elrorenFullNames;
        }

        /// <summary>
        /// Builds share names from H0_folder to H2_folder directly, without the digit replacement
        /// used by GetNodeFullpaths. The relative part is treeFullPath after the root at
        /// maxFolderNo; that index must be 0..2 and the root no longer than treeFullPath, or the
        /// indexing or Substring throws.
        /// </summary>
        public string[] FileNameToELRORENFullName1(string treeFullPath, string sourceFullName, int split, int maxFolderNo)
        {
            string fileName, subFolder;
            string[] elrorenFullNames = new string[3];
            string[] Roots = new string[3];
            Roots[0] = H0_folder;
            Roots[1] = H1_folder;
            Roots[2] = H2_folder;
            fileName = Path.GetFileName(sourceFullName);
            subFolder = treeFullPath.Substring(Roots[maxFolderNo].Length, treeFullPath.Length - Roots[maxFolderNo].Length);
            elrorenFullNames[0] = H0_folder + subFolder + "\\" + fileName + "_0" + CDGEXTENSION;
            elrorenFullNames[1] = H1_folder + subFolder + "\\" + fileName + "_1" + CDGEXTENSION;
            elrorenFullNames[2] = H2_folder + subFolder + "\\" + fileName + "_2" + CDGEXTENSION;
            return elrorenFullNames;
        }
        /// <summary>
        /// Trims six characters from the share file name, the two-character "_k" suffix and the
        /// four after it, and places the rest in GlobalVar.restoreFolder.
        /// </summary>
        public string ELRORENFullNameToSourceFullName(string elrorenFullName)
        {
            string sourceFullName;
            string elrorenFileName = Path.GetFileName(elrorenFullName);
            string elrorenFileNameTop = elrorenFileName.Substring(0, elrorenFileName.Length - 6);
            sourceFullName = GlobalVar.restoreFolder + "\\" + elrorenFileNameTop;

            return sourceFullName;
        }
        /// <summary>
        /// Applies the same six-character trim as ELRORENFullNameToSourceFullName but returns only
        /// the file name; names shorter than six characters throw.
        /// </summary>
        public string GetFileNameFromELRORENFileName(string elrorenFileFullName)
        {
            string elrorenFileName = Path.GetFileName(elrorenFileFullName);
            return elrorenFileName.Substring(0, elrorenFileName.Length - 6);

        }
        /// <summary>
        /// Recursively copies sourceDirectory into targetDirectory, creating the target if needed.
        /// </summary>
        public void Copy(string sourceDirectory, string targetDirectory)
        {
            DirectoryInfo diSource = new DirectoryInfo(sourceDirectory);
            DirectoryInfo diTarget = new DirectoryInfo(targetDirectory);

            CopyAll(diSource, diTarget);
        }

        public void CopyAll(DirectoryInfo source, DirectoryInfo target)
        {
            if (!Directory.Exists(target.FullName))
                Directory.CreateDirectory(target.FullName);

            // Copy each file into the new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                // Existing files with the same name are overwritten.
                fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                // CreateSubdirectory returns the folder when it already exists, so copying into a
                // populated target merges the trees.
                DirectoryInfo nextTargetSubDir =
                    target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAll(diSourceSubDir, nextTargetSubDir);
            }
        }

        /// <summary>
        /// Loads the contact list from the encrypted myContact.con share files under the roots,
        /// decrypting in memory. It sets GlobalVar.rootFolder, which writeContact reads, so it must
        /// run before the first writeContact. Returns null when decryption fails, or when the share
        /// files are missing but the H0 root already holds files; an empty H0 root seeds an "admin"
        /// contact and saves it.
        /// </summary>
        public List<Contact> readContact()
        {
            List<Contact> lstContact = new List<Contact>();
            int ret = 0;
            string[] elrorenFullNames = new string[3];
            int maxFolderNo = GlobalVar.maxFolderNo;
            GlobalVar.rootFolder[0] = GlobalVar.utility.H0_folder;
            GlobalVar.rootFolder[1] = GlobalVar.utility.H1_folder;
            GlobalVar.rootFolder[2] = GlobalVar.utility.H2_folder;
            for (int i = 0; i < 3; i++)
            {
                elrorenFullNames[i] = GlobalVar.rootFolder[i] + "\\myContact.con_" + i.ToString() + GlobalVar.utility.CDGEXTENSION;
            }

            // This restore path is passed to Decrypt, but textOnly is true, so no file is written
            // there.
            string elrorenFullName = GlobalVar.utility.ELRORENFullNameToSourceFullName(elrorenFullNames[GlobalVar.maxFolderNo]);
            byte[] x_original;
            string lstStr = "";
            if (GlobalVar.isOneToOne)
            {
                if (File.Exists(elrorenFullNames[0]))
                {
                    ret = GlobalVar.utility.Decrypt(elrorenFullNames[0], elrorenFullName, GlobalVar.SPLITNUM, maxFolderNo, true, out x_original,true);
                    if (ret != 0) return null;
                    lstStr = GlobalVar.utility.GetString(x_original);
                }
                else
                {
                    DirectoryInfo rootInfo = new DirectoryInfo(GlobalVar.utility.H0_folder);
                    // Counts only files directly in the H0 root, not files in its subfolders.
                    int elrorenFiles = rootInfo.GetFiles().Length;
                    if (elrorenFiles > 0) //this is not a first run, mycontact file has been deleted
                    {
                        return null;
                    }
                    lstContact.Add(new Contact("admin", "", 0));
                    writeContact(lstContact);
                    return lstContact;
                }
            }
            else
            {
                bool filesFound = true;
                for (int i = 0; i < 3; i++)
                {
                    if (!File.Exists(elrorenFullNames[i]))
                    {
                        filesFound = false;
                        break;
                    }
                }
                if (filesFound)
                {
                    ret = GlobalVar.utility.Decrypt(elrorenFullNames, elrorenFullName, GlobalVar.SPLITNUM, maxFolderNo, true, out x_original,true);
                    if (ret != 0) return null;
                    lstStr = GlobalVar.utility.GetString(x_original);
                }
                else
                {
                    DirectoryInfo rootInfo = new DirectoryInfo(GlobalVar.utility.H0_folder);
                    int elrorenFiles = rootInfo.GetFiles().Length;
                    if (elrorenFiles > 0) //this is not a first run, mycontact file has been deleted
                    {
                        return null;
                    }
                    lstContact.Add(new Contact("admin", "", 0));
                    writeContact(lstContact);
                    return lstContact;
                }
            }

            // Records are "name,password,flag" separated by ";", and the trailing ";" from
            // writeContact yields an empty entry that is skipped. Names are lower-cased on load; a
            // record with fewer than three fields or a non-numeric flag throws.
            string[] tmpStrings = lstStr.Split(';');
            for (int i = 0; i < tmpStrings.Length; i++)
            {
                if (tmpStrings[i] == "")
                {
                }
                else
                {
                    string[] fileArray = tmpStrings[i].Split(',');
                    lstContact.Add(new Contact(fileArray[0].ToLower(), fileArray[1], Convert.ToInt32(fileArray[2])));
                }
            }
            return lstContact;
        }

        /// <summary>
        /// Serializes contacts as "name,password,flag;" and encrypts the UTF-16 bytes into the
        /// myContact.con share files; an empty list deletes the stored files instead. Returns the
        /// code from Encrypt, Encrypt_one, Delete or Delete_one. Fields must not contain "," or
        /// ";", since readContact splits on them.
        /// </summary>
        public int writeContact(List<Contact> lstContacts)
        {
            string[] elrorenFullNames = new string[3];
            int maxFolderNo = GlobalVar.maxFolderNo;
            for (int i = 0; i < 3; i++)
            {
                elrorenFullNames[i] = GlobalVar.rootFolder[i] + "\\myContact.con_" + i.ToString() + GlobalVar.utility.CDGEXTENSION;
            }

            StringBuilder builder = new StringBuilder();
            foreach (Contact l in lstContacts)
            {
                builder.Append(l.Name);
                builder.Append(",");
                builder.Append(l.Password);
                builder.Append(",");
                builder.Append(l.IsReadOnly);
                builder.Append(";");
            }
            string tmpStr = builder.ToString();
            int ret;
            if (tmpStr == "")
            { //remove empty
                if (GlobalVar.isOneToOne)
                    ret = GlobalVar.utility.Delete_one(elrorenFullNames[0]);
                else
                    ret = GlobalVar.utility.Delete(elrorenFullNames);
            }
            else
            {
                //encrypt it

                byte[] toEncrypt = GlobalVar.utility.GetBytes(tmpStr);
                if (GlobalVar.isOneToOne)
                    ret = GlobalVar.utility.Encrypt_one("", elrorenFullNames, GlobalVar.SPLITNUM, toEncrypt, true);
                else
                    ret = GlobalVar.utility.Encrypt("", elrorenFullNames, GlobalVar.SPLITNUM, toEncrypt,true);
            }
            return ret;
        }

        /// <summary>
        /// Opens a web page in the default browser, with the getCKDStr fields escaped into its
        /// query string.
        /// </summary>
        public void do_register(string option)
        {
            string ckdStr = getCKDStr();
            System.Diagnostics.Process.Start("http://licensing.example/elroren/buylicense/elroren-menu.php?ckdstr=" + Uri.EscapeDataString(ckdStr));
        }
        /// <summary>
        /// Joins twelve fields with commas in a fixed order. They take entries 0, 5, 1, 2, 7, 12
        /// and 13 of GlobalVar.ckd1_info, which must therefore hold at least 14 entries, plus
        /// constants, the version and the language number.
        /// </summary>
        public string getCKDStr()
        {
            string[] ckdStr = new string[12];
            ckdStr[0] = "1";
            ckdStr[1] = GlobalVar.ckd1_info[0];
            ckdStr[2] = GlobalVar.ckd1_info[5];
            ckdStr[3] = GlobalVar.ckd1_info[1];
            ckdStr[4] = GlobalVar.ckd1_info[2];
            ckdStr[5] = GlobalVar.version ;//ELROREN version
            ckdStr[6] = "0";
            ckdStr[7] = GlobalVar.ckd1_info[7];
            ckdStr[8] = "";
            ckdStr[9] = GlobalVar.ckd1_info[12];
            ckdStr[10] = GlobalVar.ckd1_info[13];
            ckdStr[11] = GlobalVar.lanGuage.ToString();

            return string.Join(",", ckdStr);
        }

        /// <summary>
        /// Resets ckd1_info[12] to "0", then saves a 14-field line: USBID, usbKey, KEY, login name,
        /// password, label prefix, install date, an empty field, the three roots, an empty field,
        /// ckd1_info[12] and GlobalVar.AESPass1. Both branches build the same line, and a comma
        /// inside any value shifts every later field.
        /// </summary>
        public int saveCkd1()
        {
            GlobalVar.ckd1_info[12] = "0";
            
            if(GlobalVar.isOneToOne)
            {
                string config1 = GlobalVar.USBID + "," + GlobalVar.utility.usbKey + "," + GlobalVar.utility.KEY + "," + GlobalVar.login_name + "," + GlobalVar.passWord;
                config1 = config1+"," + GlobalVar.firstTwoLettersOfLabelNo;
                config1 = config1+ "," + GlobalVar.installDate + ",," +
                    GlobalVar.utility.H0_folder  + "," + GlobalVar.utility.H1_folder + "," + GlobalVar.utility.H2_folder  +",," +  GlobalVar.ckd1_info[12]+ "," + GlobalVar.AESPass1;
                //saveCkd with password
                return SaveConfig(config1);
            }
            else {
                string[] rootFolder = new string[3];
                rootFolder[0] = GlobalVar.utility.H0_folder ;
                rootFolder[1] = GlobalVar.utility.H1_folder;
                rootFolder[2] = GlobalVar.utility.H2_folder;
                string config1 = GlobalVar.USBID + "," + GlobalVar.utility.usbKey + "," + GlobalVar.utility.KEY + "," + GlobalVar.login_name + "," + GlobalVar.passWord;
                config1 = config1 + "," + GlobalVar.firstTwoLettersOfLabelNo;
                config1 = config1 + "," + GlobalVar.installDate + ",," +
                    rootFolder[0] + "," + rootFolder[1] + "," + rootFolder[2] + ",," + GlobalVar.ckd1_info[12]+ ","+ GlobalVar.AESPass1;
                //saveCkd with password
                return SaveConfig(config1);
            }
        }

        /// <summary>
        /// Stores the settings in a file named ckd1 beside the running assembly, replacing any
        /// earlier one.
        /// </summary>
        public int SaveConfig(string configContent)
        {
                string output = Assembly.GetExecutingAssembly().Location;
                string ckdFilePath = Path.GetDirectoryName(output) + "\\" + "ckd1";
                return SaveSnList(ckdFilePath, configContent);        
        }

        /// <summary>
        /// Encodes the text as UTF-16 with GetBytes, encrypts it with AES under a fixed key taken
        /// from a string literal, and saves it. Returns -1 when SaveBytes fails and 0 otherwise.
        /// </summary>
        private int SaveSnList(string ckdFilePath,string sn)
        {
            byte[] dataBytes = GlobalVar.utility.GetBytes(sn);
            byte[] aeskey = Encoding.UTF8.GetBytes("REPLACE_WITH_32_BYTE_AES_KEY_000");
            byte[] dataBytes1 = AES.AES.AES_Encrypt(dataBytes,aeskey);
            if (!SaveBytes<byte>(ckdFilePath, dataBytes1))
            {
                return (-1);
            }
            else
                return (0);
        }
        #endregion methods
    }
}
