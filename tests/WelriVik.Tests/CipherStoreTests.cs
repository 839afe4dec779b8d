/*
 * Tests Utility's encrypted share store through the calls the program itself makes. Each test
 * first calls Env.Setup to reset the shared GlobalVar state: folders, USB key and extra password.
 * Most tests then store a document through Env.Store. The tests restore, decrypt, delete or read
 * the users file and check the return codes and message strings. Every test changes static
 * GlobalVar and utility fields, so parallel test runs are turned off for the whole assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CONTACT;
using UTILITY;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelriVik.Tests
{
    /// <summary>
    /// The cipher store, through Utility as the program calls it.
    /// </summary>
    public class CipherStoreTests
    {
        /// <summary>
        /// Seeded with the length, so equal lengths give the same bytes on every run.
        /// </summary>
        private static byte[] Content(int length)
        {
            byte[] bytes = new byte[length];
            new Random(length).NextBytes(bytes);
            return bytes;
        }

        private static StruRestoreFile RestoreOf(string[] parts, string fileName)
        {
            // The file is restored into tempFolder under the given name, with the split count and
            // folder number taken from GlobalVar.
            return new StruRestoreFile { restoreFullName = Path.Combine(GlobalVar.tempFolder, fileName), elrorenFullNames = parts, split = GlobalVar.SPLITNUM, maxFolderNo = GlobalVar.maxFolderNo };
        }

        [Theory]
        [InlineData(false, "")]
        [InlineData(true, "")]
        [InlineData(false, "extra pass")]
        [InlineData(true, "extra pass")]
        public void A_document_comes_back_from_its_shares(bool oneToOne, string aesPass)
        {
            // Runs all four combinations of one-to-one mode and of an empty or set extra password.
            Env.Setup(oneToOne, aesPass);
            byte[] content = Content(10007);
            string[] parts = Env.Store("report.docx", content);

            // The source is gone after storing, so the bytes read below can only come from the
            // restore.
            Assert.False(File.Exists(Path.Combine(GlobalVar.tempFolder, "report.docx")));
            // An empty string means the restore succeeded.
            Assert.Equal("", GlobalVar.utility.ProcessFile_restore(RestoreOf(parts, "report.docx")));
            Assert.Equal(content, File.ReadAllBytes(Path.Combine(GlobalVar.tempFolder, "report.docx")));
        }

        [Fact]
        public void Decryption_refuses_another_usb_key_a_wrong_extra_password_and_a_missing_share()
        {
            Env.Setup(false, "extra pass");
            string[] parts = Env.Store("plan.xlsx", Content(500));
            byte[] plain;

            // A key other than Env.UsbKey makes Decrypt return -3 and ProcessFile_restore return "
            // Wrong USB.".
            GlobalVar.utility.usbKey = "55";
            Assert.Equal(-3, GlobalVar.utility.Decrypt(parts, "", 3, 0, true, out plain, true));
            Assert.Equal(" Wrong USB.", GlobalVar.utility.ProcessFile_restore(RestoreOf(parts, "plan.xlsx")));

            GlobalVar.utility.usbKey = Env.UsbKey;
            // With the right key but the wrong extra password, Decrypt returns -1.
            GlobalVar.AESPass1 = "other pass";
            Assert.Equal(-1, GlobalVar.utility.Decrypt(parts, "", 3, 0, true, out plain, true));

            GlobalVar.AESPass1 = "extra pass";
            // Removing the third share makes Decrypt return -4 and the restore report a missing
            // encrypted file.
            File.Delete(parts[2]);
            Assert.Equal(-4, GlobalVar.utility.Decrypt(parts, "", 3, 0, true, out plain, true));
            Assert.Equal(" Miss encrypted file.", GlobalVar.utility.ProcessFile_restore(RestoreOf(parts, "plan.xlsx")));
        }

        [Fact]
        public void Encryption_reports_a_missing_folder_and_a_missing_source()
        {
            Env.Setup();
            // Share paths are computed for a name that was never stored or written, so encryption
            // fails when reading the source.
            string[] parts = GlobalVar.utility.NodeFullPathToELRORENFullName(GlobalVar.rootFolder, "gone.docx");
            StruFile missingSource = new StruFile { fileFullName = Path.Combine(GlobalVar.tempFolder, "gone.docx"), elrorenFullNames = parts, split = GlobalVar.SPLITNUM };
            Assert.Equal("gone.docx Read source file failed.", GlobalVar.utility.Process_Encrypt(missingSource));

            // With a share folder gone, encryption fails and leaves the source file where it was.
            Directory.Delete(GlobalVar.rootFolder[1]);
            File.WriteAllBytes(missingSource.fileFullName, Content(10));
            Assert.EndsWith(" Directory not existed. Encrypt failed.", GlobalVar.utility.Process_Encrypt(missingSource, true));
            Assert.True(File.Exists(missingSource.fileFullName));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Delete_refuses_shares_of_another_usb_key(bool oneToOne)
        {
            Env.Setup(oneToOne);
            string[] parts = Env.Store("memo.docx", Content(300));
            // In one-to-one mode only the first path is a share file; otherwise the first three
            // paths are shares.
            int count = oneToOne ? 1 : 3;

            GlobalVar.utility.usbKey = "55";
            // A wrong key gives -2 and leaves every share on disk.
            Assert.Equal(-2, oneToOne ? GlobalVar.utility.Delete_one(parts[0]) : GlobalVar.utility.Delete(parts));
            Assert.All(parts.Take(count), part => Assert.True(File.Exists(part)));

            GlobalVar.utility.usbKey = Env.UsbKey;
            Assert.Equal(0, oneToOne ? GlobalVar.utility.Delete_one(parts[0]) : GlobalVar.utility.Delete(parts));
            Assert.All(parts.Take(count), part => Assert.False(File.Exists(part)));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void The_users_file_starts_with_admin_and_reads_back_what_was_written(bool oneToOne)
        {
            Env.Setup(oneToOne);
            // A fresh store reads back one user, admin, with an empty password.
            List<Contact> first = GlobalVar.utility.readContact();
            Assert.Equal("admin,,0", Assert.Single(first).GetLine());

            first.Add(new Contact("bob", "secret", 1));
            // writeContact returns 0 on success, and the re-read keeps the written order.
            Assert.Equal(0, GlobalVar.utility.writeContact(first));
            Assert.Equal(new[] { "admin,,0", "bob,secret,1" }, GlobalVar.utility.readContact().Select(c => c.GetLine()));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void A_users_file_that_does_not_decrypt_gives_no_users(bool oneToOne)
        {
            Env.Setup(oneToOne, "extra pass");
            // The first read creates the users file under "extra pass", so the read after the
            // password change fails and returns null.
            GlobalVar.utility.readContact();
            GlobalVar.AESPass1 = "other pass";
            Assert.Null(GlobalVar.utility.readContact());
        }

        [Fact]
        public void A_lost_users_file_is_not_made_again()
        {
            Env.Setup();
            // The store holds a document but no users file, so readContact returns null rather
            // than creating admin.
            Env.Store("memo.docx", Content(30));
            Assert.Null(GlobalVar.utility.readContact());
        }
    }
}
