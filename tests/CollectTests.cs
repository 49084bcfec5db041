/*
 * Drives MainForm's link-reading and collecting worker handlers directly by reflection, on the
 * test thread, against a scripting object that reads its open document from the JSON file named in
 * ILLUSTRATOR_DOCUMENT. Each test builds image files in a fresh temporary folder, writes a
 * document linking them and then makes a new IllustratorController. ReadLinks runs the first
 * worker's handler to get the links. CollectInto ticks options, sets the output folder and hands
 * those links to the second worker's handler. The tests then check the copied files, the saved
 * document and whether the document is still open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Norledor;
using Xunit;

namespace Norledor.Tests
{
    /// <summary>
    /// The collect job through MainForm's own worker handlers, on the Illustrator stand-in.
    /// </summary>
    public class CollectTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own randomly named temporary folder, which Dispose deletes
        /// along with everything in it.
        /// </summary>
        private readonly string _dir = Directory.CreateDirectory(
            Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly MainForm _form = new MainForm();
        private IllustratorController _ictl;

        public CollectTests()
        {
            // Shown so the form is loaded as in normal use before any of its handlers is called.
            _form.Show();
        }

        public void Dispose()
        {
            _form.Dispose();
            // Cleared so this test's document is not opened by controllers made in later tests,
            // which share the process and run one at a time.
            Environment.SetEnvironmentVariable("ILLUSTRATOR_DOCUMENT", null);
            Directory.Delete(_dir, true);
        }

        private string Image(string relativePath, string content)
        {
            string path = Path.Combine(_dir, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        private void OpenDocument(params string[] links)
        {
            // The document is named doc.ai, and a save writes it under the same name into the
            // output folder, where the saving tests read it.
            string document = Path.Combine(_dir, "doc.ai");
            // The first of the two layers is hidden and locked, so the saving test can check that
            // the layers come out exactly as written here.
            File.WriteAllText(document, new JObject(
                new JProperty("saved", true),
                new JProperty("layers", JArray.Parse(
                    "[{\"visible\": false, \"locked\": true}, {\"visible\": true, \"locked\": false}]")),
                new JProperty("placedItems", new JArray(links))).ToString());
            Environment.SetEnvironmentVariable("ILLUSTRATOR_DOCUMENT", document);
            // Made after the variable is set, since the scripting object opens the document only
            // when it is created; each call replaces the previous controller.
            _ictl = new IllustratorController("Illustrator.Application.CS5");
        }

        private void Handle(string handler, EventArgs e)
        {
            // Handlers are private instance methods taking a sender and event args, and anything
            // they throw arrives wrapped in TargetInvocationException, which the failed-copy test
            // relies on.
            typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(_form, new object[] { _form, e });
        }

        private object Run(string handler, object argument)
        {
            // Runs a DoWork handler synchronously and returns whatever it put in Result.
            var e = new DoWorkEventArgs(argument);
            Handle(handler, e);
            return e.Result;
        }

        private object[] ReadLinks(int count)
        {
            // The argument pairs the controller with the expected number of placed items; element
            // 0 of the result is the PlacedItem list, or null when a link is broken.
            return (object[])Run("backgroundWorker1_DoWork", new object[] { _ictl, count });
        }

        private string CollectInto(string folder, params string[] tickedOptions)
        {
            // Options are ticked before links are read, and the document must have exactly three
            // links to match the count passed below.
            foreach (string name in tickedOptions)
            {
                StartTests.Field<CheckBox>(_form, name).Checked = true;
            }
            object[] links = ReadLinks(3);
            StartTests.Field<FolderBrowserDialog>(_form, "folderBrowserDialog1").SelectedPath = folder;
            // The collecting handler takes the reading handler's whole result as its argument and
            // leaves Result null on success.
            Assert.Null(Run("backgroundWorker2_DoWork", links));
            return folder;
        }

        // Completes the worker with the error it threw, closing each message box that shows;
        // gives how many showed.
        private int MessagesOnCompletion(string handler, Exception error)
        {
            int shown = 0;
            // A Windows Forms timer ticks only while this thread pumps messages, which a modal
            // dialog's own loop does, so each dialog is closed from inside and Handle can return
            // instead of blocking.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    // ToList takes a snapshot, because closing a form changes OpenForms while it
                    // is being enumerated.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
                    {
                        shown++;
                        dialog.Close();
                    }
                };
                timer.Start();
                Handle(handler, new RunWorkerCompletedEventArgs(null, error, false));
            }
            return shown;
        }

        // Two images of one name from different folders, and one whose identical copy is
        // already in the folder.
        private string[] ImagesWithACopyIn(string folder)
        {
            string reused = Image("c/logo.png", "logo");
            Directory.CreateDirectory(folder);
            File.Copy(reused, Path.Combine(folder, "logo.png"));
            foreach (string copy in new[] { reused, Path.Combine(folder, "logo.png") })
            {
                // The folder copy gets the same name, content and last write time as its source,
                // so the two files match on each of these.
                File.SetLastWriteTime(copy, new DateTime(2020, 1, 1));
            }
            // The two photo.png files differ in content and size (5 bytes against 12), so the
            // second cannot be reused and needs its own name.
            return new[] { Image("a/photo.png", "first"), Image("b/photo.png", "second photo"), reused };
        }

        [Fact]
        public void ReadingLinksListsThemInDocumentOrderOrNoneWhenOneIsBroken()
        {
            string a = Image("a.png", "a"), b = Image("b.jpg", "b");
            OpenDocument(a, b);
            var items = (List<PlacedItem>)ReadLinks(2)[0];
            // Index counts from 0 in document order, and Source is the full path exactly as
            // written in placedItems.
            Assert.Equal(new[] { 0, 1 }, items.Select(item => item.Index));
            Assert.Equal(new[] { a, b }, items.Select(item => item.Source));

            OpenDocument(a, Path.Combine(_dir, "missing.png"));
            // One missing file among the two links makes the whole list null rather than partial.
            Assert.Null(ReadLinks(2)[0]);
        }

        [Fact]
        public void CollectOnlyCopiesWithSuffixesReusesIdenticalCopiesAndSavesNothing()
        {
            string folder = Path.Combine(_dir, "out");
            string[] images = ImagesWithACopyIn(folder);
            OpenDocument(images);
            CollectInto(folder, "collectOnlyCheckBox");

            // Ordinal order puts photo(1).png before photo.png because '(' sorts before '.';
            // exactly three files means logo.png was reused rather than copied again, and no
            // doc.ai was written.
            Assert.Equal(new[] { "logo.png", "photo(1).png", "photo.png" },
                Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal));
            // The first link in document order keeps the plain name and the second gets (1).
            Assert.Equal("first", File.ReadAllText(Path.Combine(folder, "photo.png")));
            Assert.Equal("second photo", File.ReadAllText(Path.Combine(folder, "photo(1).png")));
            Assert.Equal(100, StartTests.Field<ProgressBar>(_form, "progressBar1").Value);
            // Collect-only leaves the document open, so one document remains.
            Assert.Equal("1", _ictl.DoJavaScript("app.documents.length;", null));
        }

        [Fact]
        public void CollectingRelinksToTheCopiesAndSavesWithTheTickedOptions()
        {
            string folder = Path.Combine(_dir, "out");
            OpenDocument(ImagesWithACopyIn(folder));
            CollectInto(folder, "compressedCheckBox", "pdfCompatibleCheckBox");

            JObject saved = JObject.Parse(File.ReadAllText(Path.Combine(folder, "doc.ai")));
            // Links are rewritten in document order to the copies, including the reused logo.png.
            Assert.Equal(new[] { "photo.png", "photo(1).png", "logo.png" }.Select(name => Path.Combine(folder, name)),
                saved["placedItems"].Select(link => (string)link));
            // Only the two ticked options are true, and the unticked ones are saved as false.
            Assert.True((bool)saved["saveOptions"]["compressed"]);
            Assert.False((bool)saved["saveOptions"]["embedICCProfile"]);
            Assert.False((bool)saved["saveOptions"]["embedLinkedFiles"]);
            Assert.True((bool)saved["saveOptions"]["pdfCompatible"]);
            // Layer visibility and locking are saved exactly as written, including the hidden,
            // locked first layer.
            Assert.Equal("[{\"visible\":false,\"locked\":true},{\"visible\":true,\"locked\":false}]",
                saved["layers"].ToString(Newtonsoft.Json.Formatting.None));
            // Saving closes the document, so none remains open.
            Assert.Equal("0", _ictl.DoJavaScript("app.documents.length;", null));
        }

        [Fact]
        public void CollectingIntoTheImagesOwnFolderKeepsThemAndSaves()
        {
            string[] images = { Image("a.png", "a"), Image("b.png", "b"), Image("c.png", "c") };
            OpenDocument(images);
            // When the target is the images' own folder, the links stay on the originals, their
            // content is unchanged and doc.ai is saved beside them.
            CollectInto(_dir);

            JObject saved = JObject.Parse(File.ReadAllText(Path.Combine(_dir, "doc.ai")));
            Assert.Equal(images, saved["placedItems"].Select(link => (string)link));
            Assert.Equal("a", File.ReadAllText(images[0]));
        }

        [Fact]
        public void AFailedCopyStopsWithoutSavingAndIsReported()
        {
            OpenDocument(Image("a.png", "a"), Image("b.png", "b"), Image("c.png", "c"));
            string folder = Path.Combine(_dir, "no such folder");
            // The target folder does not exist and is not created, so the first copy fails and the
            // exception escapes the handler.
            var failure = Assert.Throws<TargetInvocationException>(() => CollectInto(folder));

            Assert.False(Directory.Exists(folder));
            // The failure comes before saving, so the document stays open.
            Assert.Equal("1", _ictl.DoJavaScript("app.documents.length;", null));
            // Completing the worker with the unwrapped exception shows exactly one message.
            Assert.Equal(1, MessagesOnCompletion("backgroundWorker2_RunWorkerCompleted", failure.InnerException));
        }
    }
}
