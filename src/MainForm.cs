/*
 * Collects the placed images of the active document in a running application in two background
 * stages. The OK click checks the version, open documents, saved state and placed-item count
 * through script calls. backgroundWorker1 then fetches each item's file path, and after a folder
 * is chosen backgroundWorker2 copies the files there and, unless collect-only is set, relinks the
 * items, saves the document into that folder and closes it. The controller and item list travel
 * between stages inside object arrays used as worker arguments and results, and the controls stay
 * disabled until the last stage completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Norledor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Lets the second worker change the progress bar style by passing the call through
        /// Control.Invoke onto the UI thread.
        /// </summary>
        private delegate void SetProgressBarStyleDelegate(
            System.Windows.Forms.ProgressBarStyle style);

        private string applicationName = "Adobe Illustrator";

        public MainForm()
        {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            this.Text = "画像収集CS5";
        }

        /// <summary>
        /// Collect-only skips relinking and saving, so the four save options are greyed out while
        /// it is checked.
        /// </summary>
        private void collectOnlyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.collectOnlyCheckBox.Checked)
            {
                this.pdfCompatibleCheckBox.Enabled = false;
                this.embedLinkedFilesCheckBox.Enabled = false;
                this.embedICCProfileCheckBox.Enabled = false;
                this.compressedCheckBox.Enabled = false;
                return;
            }
            this.pdfCompatibleCheckBox.Enabled = true;
            this.embedLinkedFilesCheckBox.Enabled = true;
            this.embedICCProfileCheckBox.Enabled = true;
            this.compressedCheckBox.Enabled = true;
        }

        private void executeButton_Click(object sender, EventArgs e)
        {
            int version = IllustratorController.GetIllustratorVersion();
            if (version == -1)
            {
                MessageBox.Show(string.Format("{0} が起動していません。", applicationName));
                return;
            }
            string progId = string.Empty;
            // Only major versions 13, 14 and 15 map to a ProgID; any other version gets the same
            // not-running message and no controller is created.
            switch (version)
            {
                case 13:
                    progId = "Illustrator.Application.4";
                    break;
                case 14:
                    progId = "Illustrator.Application.CS4";
                    break;
                case 15:
                    progId = "Illustrator.Application.CS5";
                    break;
                default:
                    MessageBox.Show(string.Format("{0} が起動していません。", applicationName));
                    return;
            }
            IllustratorController ictl = new IllustratorController(progId);
            int totalPlacedItemsCount;
            try
            {
                // Script results come back as text, so counts and booleans are compared as strings
                // such as "0" and "false".
                if (ictl.DoJavaScript("app.documents.length;", null) == "0")
                {
                    MessageBox.Show("ドキュメントが開いていません。");
                    return;
                }
                if (ictl.DoJavaScript("activeDocument.saved;", null) == "false")
                {
                    MessageBox.Show("収集を開始する前にドキュメントを保存してください。");
                    return;
                }
                // A non-numeric result makes int.Parse throw, which lands in the catch below like
                // a failed script call.
                totalPlacedItemsCount = int.Parse(ictl.DoJavaScript(
                    "activeDocument.placedItems.length;", null));
            }
            catch (Exception ex)
            {
                // A failed script call stops the run before anything is collected.
                MessageBox.Show(ex.GetBaseException().Message);
                return;
            }
            if (totalPlacedItemsCount == 0)
            {
                MessageBox.Show("配置画像がみつかりません。");
                return;
            }

            this.SetControl(false);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            // RunWorkerAsync takes one argument, so the controller and count are packed in the
            // order DoWork unpacks them.
            this.backgroundWorker1.RunWorkerAsync(new object[] { ictl, totalPlacedItemsCount });
        }

        /// <summary>
        /// Disabling the panel disables all five check boxes at once; the progress bar shows only
        /// while work runs.
        /// </summary>
        private void SetControl(bool enabled)
        {
            this.panel1.Enabled = enabled;
            this.executeButton.Enabled = enabled;
            this.progressBar1.Visible = !enabled;
        }

        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            object[] args = (object[])e.Argument;
            IllustratorController ictl = (IllustratorController)args[0];
            int totalPlacedItemsCount = (int)args[1];
            var items = new List<PlacedItem>();
            // Each index is queried with its own call; calling getPlacedItem before its definition
            // works because JavaScript hoists function declarations.
            for (int i = 0; i < totalPlacedItemsCount; i++)
            {
                var src = ictl.DoJavaScript(
                    "getPlacedItem(" + i.ToString() + ");" +
                    "function getPlacedItem(index){try{return new File(activeDocument.placedItems[index].file).fsName;}catch(e){}return null;}", 
                    null);
                // An item whose file cannot be resolved yields the text "null"; one such item
                // discards the whole list, which the completion handler reports as a broken link.
                if (src == "null")
                {
                    items = null;
                    break;
                }
                var item = new PlacedItem();
                item.Index = i;
                item.IsCopy = false;
                item.Source = src;
                item.Destination = string.Empty;
                items.Add(item);
            }
            e.Result = new object[] { items, ictl };
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.SetControl(true);
                MessageBox.Show(e.Error.GetBaseException().Message);
                return;
            }
            object[] result = (object[])e.Result;
            if (result[0] == null)
            {
                this.SetControl(true);
                MessageBox.Show("リンク切れ画像があります。");
                return;
            }
            this.folderBrowserDialog1.Description = "画像を収集するフォルダを選択してください。";
            this.folderBrowserDialog1.SelectedPath = string.Empty;
            // Cancelling the dialog ends the run with nothing copied; OK starts the copy stage
            // with the same result array.
            DialogResult dr = this.folderBrowserDialog1.ShowDialog();
            if (dr == DialogResult.OK)
            {
                this.progressBar1.Value = 0;
                this.progressBar1.Style = ProgressBarStyle.Continuous;
                this.backgroundWorker2.RunWorkerAsync(e.Result);
            }
            else
            {
                this.SetControl(true);
            }
        }

        private void SetProgressBarStyle(System.Windows.Forms.ProgressBarStyle style)
        {
            this.progressBar1.Style = style;
        }

        private void backgroundWorker2_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            object[] args = (object[])e.Argument;
            var items = (List<PlacedItem>)args[0];
            IllustratorController ictl = (IllustratorController)args[1];

            // Builds a call such as
            // saveAndClose(["C:\\out\\x.tif"],false,true,false,true,"C:\\out\\"); and the function
            // text is appended after it.
            StringBuilder jsb = new StringBuilder("saveAndClose([");
            double counter = 0;
            foreach (PlacedItem item in items)
            {
                var fileName = System.IO.Path.GetFileNameWithoutExtension(item.Source);
                var extension = System.IO.Path.GetExtension(item.Source);
                var num = 0;
                item.Destination = System.IO.Path.Combine(
                    this.folderBrowserDialog1.SelectedPath, fileName + extension);
                // Clashes are resolved by trying x(1).tif, x(2).tif and so on; an existing file
                // with the source's last write time and length counts as the same image and is
                // reused.
                while (System.IO.File.Exists(item.Destination))
                {
                    if (System.IO.File.GetLastWriteTime(item.Source) != System.IO.File.GetLastWriteTime(item.Destination)
                        || new System.IO.FileInfo(item.Source).Length != new System.IO.FileInfo(item.Destination).Length)
                    {
                        num++;
                        item.Destination = System.IO.Path.Combine(
                            this.folderBrowserDialog1.SelectedPath,
                            string.Format("{0}({1}){2}", fileName, num, extension));
                    }
                    else
                    {
                        break;
                    }
                }
                // Only a target that does not exist yet is copied; a reused identical file, or the
                // image itself when the folder is its own, stays as it is.
                item.IsCopy = !System.IO.File.Exists(item.Destination);
                try
                {
                    if (item.IsCopy)
                    {
                        System.IO.File.Copy(item.Source, item.Destination, true);
                    }
                    // Backslashes are doubled so the path survives as a JavaScript string literal:
                    // C:\out\x.tif becomes "C:\\out\\x.tif".
                    jsb.AppendFormat("\"{0}\",", item.Destination.Replace("\\", "\\\\"));
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    // Any copy failure stops the run without relinking or saving, and is reported
                    // when the worker completes.
                    throw;
                }
                counter++;
                // counter is a double so the division does not truncate; with 3 items the reports
                // are 33, 66 and 100.
                double progressPercentage = counter / items.Count * 100;
                if (!double.IsNaN(progressPercentage))
                {
                    backgroundWorker2.ReportProgress((int)progressPercentage);
                }
            }
            // Drops the comma after the last path and closes the array; each later argument ends
            // in a comma until the folder argument closes the call.
            jsb.Remove(jsb.Length - 1, 1);
            jsb.Append("],");
            this.backgroundWorker2.ReportProgress(100);

            // In collect-only mode the run ends after copying, leaving the document untouched and
            // no save script sent.
            if (this.collectOnlyCheckBox.Checked)
            {
                return;
            }

            // The worker thread cannot touch the progress bar directly; the marquee shows while
            // the save script runs without measurable progress.
            this.progressBar1.Invoke(new SetProgressBarStyleDelegate(SetProgressBarStyle),
                System.Windows.Forms.ProgressBarStyle.Marquee);
            // The script shows and unlocks every layer so placed items can be relinked in document
            // order to the collected paths, restores each layer's visibility and lock, saves the
            // document under its own name in the chosen folder with the chosen options, then
            // closes it without saving again.
            var jsFunc = "function saveAndClose(files, compressed, embedICCProfile, embedLinkedFiles, pdfCompatible, directory) {var layerVisible = new Array();var layerLocked = new Array();var _document = app.activeDocument;for (var i = 0; i < _document.layers.length; i++) {layerVisible.push(_document.layers[i].visible);layerLocked.push(_document.layers[i].locked);_document.layers[i].visible = true;_document.layers[i].locked = false;}for (var j = 0; j < files.length; j++) {_document.placedItems[j].file = new File(files[j])};_document.selection = null;for (var k = 0; k < _document.layers.length; k++) {_document.layers[k].visible = layerVisible[k];_document.layers[k].locked = layerLocked[k];}var saveOption = new IllustratorSaveOptions;saveOption.compressed = compressed;saveOption.embedICCProfile = embedICCProfile;saveOption.embedLinkedFiles = embedLinkedFiles;saveOption.pdfCompatible = pdfCompatible;saveOption.fontSubsetThreshold = 100;_document.saveAs (new File(directory + _document.name), saveOption);_document.close(SaveOptions.DONOTSAVECHANGES);}";

            // The four booleans follow the script's parameter order: compressed, embedICCProfile,
            // embedLinkedFiles, pdfCompatible.
            if (this.compressedCheckBox.Checked)
            {
                jsb.Append("true,");
            }
            else
            {
                jsb.Append("false,");
            }
            if (this.embedICCProfileCheckBox.Checked)
            {
                jsb.Append("true,");
            }
            else
            {
                jsb.Append("false,");
            }
            if (this.embedLinkedFilesCheckBox.Checked)
            {
                jsb.Append("true,");
            }
            else
            {
                jsb.Append("false,");
            }
            if (this.pdfCompatibleCheckBox.Checked)
            {
                jsb.Append("true,");
            }
            else
            {
                jsb.Append("false,");
            }
            // The folder gets doubled backslashes plus a trailing escaped backslash because the
            // script forms the save path as directory plus document name.
            jsb.AppendFormat("\"{0}\\\\\");", this.folderBrowserDialog1.SelectedPath.Replace("\\", "\\\\"));
            ictl.DoJavaScript(jsb.ToString() + jsFunc, null);
        }

        private void backgroundWorker2_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            this.progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs after success, failure and collect-only alike; an exception from copying or the
        /// save script shows its innermost message.
        /// </summary>
        private void backgroundWorker2_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.SetControl(true);
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.GetBaseException().Message);
            }
        }
    }
}
