/*
 * Main window of a three-tab desktop tool. The Extract tab lists the entries found in a chosen
 * update file, then extracts them or zips the flashable ones. The Repack tab lists files from a
 * chosen folder and repacks them into a new update file. The Settings tab edits persisted options.
 * On either list tab, a browse stores the selected profile and its file list in fields, then
 * starts a background thread that collects entries under a lock on the form and posts list changes
 * back with BeginInvoke. Each row's Tag holds its header pair, which the comparers, menu handlers
 * and progress actions read back; settings load on Load, change in memory as controls change, and
 * are saved on close or by the Save button.
 */
namespace HuaweiUpdateExtractor
{
    using HuaweiUpdateExtractor.Core;
    using HuaweiUpdateExtractor.Extensions;
    using HuaweiUpdateExtractor.Implementations;
    using HuaweiUpdateExtractor.Interfaces;
    using HuaweiUpdateExtractor.Properties;
    using ICSharpCode.SharpZipLib.Zip.Compression;
    using Org.BouncyCastle.Security;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using File = HuaweiUpdateExtractor.Core.File;

    public class MainForm : Form
    {
        /// <summary>
        /// Shared by every extract load. Buffer turns the first bytes of an entry into a type
        /// string, which LoadExtractItems appends to that row's tooltip.
        /// </summary>
        private static readonly LibMagic Magic = new LibMagic(0);

        /// <summary>
        /// Win32 SendMessage, used only by the two tooltip helpers below to reach the native list
        /// view and its tooltip window.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// Sends message 0x104E to the list view's native handle and returns the handle the control
        /// answers with, IntPtr.Zero when it gives none. Reading Handle creates the native control
        /// if it does not exist yet.
        /// </summary>
        public IntPtr GetTooltipControl(ListView lv)
        {
            return SendMessage(lv.Handle, 0x104E, 0, 0);
        }

        /// <summary>
        /// Finds the list view's native tooltip window and, only when one exists, sends it 0x403
        /// with 2 and the given time in milliseconds. With no tooltip window nothing is sent.
        /// InitializeForm calls this with 30000 for both list views.
        /// </summary>
        public void SetTooltipDelay(ListView lv, int showTime)
        {
            IntPtr controlPtr = GetTooltipControl(lv);

            if (controlPtr != IntPtr.Zero)
                SendMessage(controlPtr, 0x403, 2, showTime);
        }

        #region Fields

        /// <summary>
        /// Kept in a field for the whole life of the form; LoadTooltip configures it during Load.
        /// </summary>
        private readonly ToolTip _toolTip = new ToolTip();
        /// <summary>
        /// Profile captured by the last extract browse. It is reselected in the combo when the user
        /// returns to the Extract tab, and its name appears in the extract status line.
        /// </summary>
        private Profile _extractProfile;
        /// <summary>
        /// Profile captured by the last repack browse; it is reselected when the user returns to
        /// the Repack tab and is named in the repack status line.
        /// </summary>
        private Profile _repackProfile;

        /// <summary>
        /// File list of the extract profile. Every flashable, signature or checksum decision on the
        /// extract tab is looked up in it.
        /// </summary>
        private List<File> _extractFiles;
        /// <summary>
        /// File list of the repack profile. The checksum and signature toggles add and remove
        /// entries here, and RepackFiles hands this same list to the repack action, so toggles made
        /// before repacking are part of the repack.
        /// </summary>
        private List<File> _repackFiles;

        /// <summary>
        /// Column the extract list sorts by. It starts at 1, the File column, and a reload sorts by
        /// it again.
        /// </summary>
        private int _sortColumnExtract = 1;
        /// <summary>
        /// Repack counterpart of _sortColumnExtract, also starting at the File column.
        /// </summary>
        private int _sortColumnRepack = 1;

        #endregion Fields

        #region Constructor

        public MainForm()
        {
            InitializeComponent();
            InitializeForm();
        }

        #endregion Constructor

        #region General

        /// <summary>
        /// Runs from the constructor after InitializeComponent, so the Load handler it may detach
        /// is already attached. The compression combo gets the values 0-9 as boxed shorts, which
        /// both the settings value assigned in LoadSettings and the cast in
        /// ComboBoxCompressionLevelSelectedValueChanged depend on.
        /// </summary>
        private void InitializeForm()
        {
            SetTooltipDelay(listViewFilesExtract, 30000);
            SetTooltipDelay(listViewFilesRepack, 30000);

            for (short i = 0; i < 10; i++)
                comboBoxCompressionLevel.Items.Add(i);

            // Lists every algorithm name the signing library reports. The combo is Sorted, so the
            // names appear alphabetically.
            foreach (var algo in SignerUtilities.Algorithms)
                comboBoxAlgorithm.Items.Add(algo);

            // If reading Profiles.xml fails, the exception is shown and the Load handler is
            // swapped for one that closes the form. LoadSettings then never runs against an empty
            // profile combo, and the window shuts as soon as it would open.
            try
            {
                ProfileFile profilefile = new ProfileFile("Profiles.xml");
                var profiles = profilefile.GetProfiles();
                comboBoxProfile.Items.AddRange(profiles.ToArray());
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.ToString());
                Load -= MainFormLoad;
                Load += delegate { Close(); };
            }
        }

        /// <summary>
        /// According to http://msdn.microsoft.com/en-us/library/ms229568.aspx
        /// ToolTips should always be stored in class fields.
        /// </summary>
        private void LoadTooltip()
        {
            // Tooltips on the settings controls appear after one second and hide after three.
            // ShowAlways lets them show even while the form is inactive.
            _toolTip.AutoPopDelay = 3000;
            _toolTip.InitialDelay = 1000;
            _toolTip.ReshowDelay = 500;
            _toolTip.ShowAlways = true;

            _toolTip.SetToolTip(checkBoxUpdateTimestamps, "Update header with last modified date/time of the image file");
            _toolTip.SetToolTip(checkBoxRepackVerifyHeader, "Verify checksum of the header file during loading");
            _toolTip.SetToolTip(checkBoxExtractVerifyHeader, "Verify checksum of the headers during loading");
            _toolTip.SetToolTip(checkBoxExtractVerifyFile, "Verify checksum of the file during extracting/zipping");
            _toolTip.SetToolTip(comboBoxCompressionLevel, "Compression level for zipping");
            _toolTip.SetToolTip(comboBoxAlgorithm, "Algorithm used for signing");
            _toolTip.SetToolTip(buttonKeyFile, "PEM file containing the private key");
            _toolTip.SetToolTip(textBoxKeyFile, "PEM file containing the private key");
            _toolTip.SetToolTip(checkBoxKeepTimestamps, "Use timestamps from the header during extracting");
        }

        /// <summary>
        /// Appends the assembly version to the title set in the designer, then restores settings
        /// before the tooltips are set.
        /// </summary>
        private void MainFormLoad(object sender, EventArgs e)
        {
            Text += Assembly.GetExecutingAssembly().GetName().Version;
            LoadSettings();
            LoadTooltip();
        }

        /// <summary>
        /// Persists the window placement and every setting when the form closes.
        /// </summary>
        private void MainFormFormClosing(object sender, FormClosingEventArgs e)
        {
            SaveSettings();
        }

        /// <summary>
        /// Tab index 0 is Extract, 1 is Repack and 2 is Settings. Only the active list tab's status
        /// label is shown, and the shared profile combo goes back to the profile that tab last
        /// loaded with, if there is one. Setting SelectedItem fires
        /// ComboBoxProfileSelectedValueChanged, so LastUsedProfile follows the tab.
        /// </summary>
        private void TabControlSelectIndexChanged(object sender, EventArgs e)
        {
            switch (tabControl.SelectedIndex)
            {
                case 0:
                    toolStripStatusLabelExtract.Visible = true;
                    toolStripStatusLabelRepack.Visible = false;
                    if (_extractProfile != null)
                        comboBoxProfile.SelectedItem = _extractProfile;
                    break;

                case 1:
                    toolStripStatusLabelExtract.Visible = false;
                    toolStripStatusLabelRepack.Visible = true;
                    if (_repackProfile != null)
                        comboBoxProfile.SelectedItem = _repackProfile;
                    break;

                default:
                    toolStripStatusLabelExtract.Visible = false;
                    toolStripStatusLabelRepack.Visible = false;
                    break;
            }
        }

        #endregion General

        #region Extract Tab

        /// <summary>
        /// Copies the first selected row's tooltip, its status line plus the detected type, to the
        /// clipboard. Nothing happens when no row is selected.
        /// </summary>
        private void ListViewFilesExtractMouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = listViewFilesExtract.SelectedItems.Cast<ListViewItem>().FirstOrDefault();

            if (item != null)
                Clipboard.SetText(item.ToolTipText);
        }

        /// <summary>
        /// A cancelled dialog leaves the current list and profile unchanged.
        /// </summary>
        private void ButtonBrowseExtractClick(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog
            {
                DefaultExt = ".app",
                FileName = "UPDATE.APP",
                Title = Resources.OpenUpdateFileTitle,
                Filter = Resources.UpdateFileFilter
            };

            DialogResult result = openFile.ShowDialog();

            if (result != DialogResult.OK)
                return;

            textBoxUpdateFile.Text = openFile.FileName;

            // The profile and its file list are stored here on the UI thread before the worker
            // starts, because the worker reads _extractFiles and _extractProfile later. While an
            // earlier worker still holds the lock, this click waits until that load finishes.
            lock (this)
            {
                _extractProfile = (Profile)comboBoxProfile.SelectedItem;
                _extractFiles = _extractProfile.GetFiles();
                // A background thread, so it does not keep the process alive after the form
                // closes. The apartment state is set before Start.
                var thread = new Thread(LoadExtractItems) { IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }

        /// <summary>
        /// Builds one extract row from an offset/header pair. imageIndex selects both the state
        /// icon and the tooltip text from status. It is 0 when the profile finds a valid device
        /// file for the header, with the partition added to the text. Otherwise it is the profile
        /// entry's Filetype value when that is Signature or Checksum, or else -1 with no icon and
        /// empty text. Status has no other keys, so those two enum members must keep the values 1
        /// and 2.
        /// </summary>
        private ListViewItem CreateItemFromHeaderSelection(KeyValuePair<Int64, FileHeader> header)
        {
            var status = new Dictionary<int, string> { { -1, string.Empty }, { 0, "Flashable" }, { 1, "Signature" }, { 2, "Checksum" } };
            int imageIndex = -1;

            if (File.IsDeviceFileValid(_extractFiles, header.Value))
            {
                imageIndex = 0;
                status[imageIndex] = string.Format("Flashable: {0}", File.GetDeviceFile(_extractFiles, header.Value).Partition);
            }
            else
            {
                File entry = File.GetDeviceFile(_extractFiles, header.Value);
                
                if (entry != null)
                {
                    switch (entry.Filetype)
                    {
                        case FileType.Signature:
                        case FileType.Checksum:
                            imageIndex = (int)entry.Filetype;
                            break;
                    }
                }
            }

            // Sub-item order must match the designer's column order (Sequence, File, Size, Type,
            // Date, Time, Device), because the comparers index SubItems by column. The sequence is
            // eight upper-case hex digits, so 10 becomes 0000000A. The hardware id has 'ÿ'
            // characters trimmed from both ends. Tag keeps the whole pair for the comparer and the
            // menu handlers.
            var item = new ListViewItem(new[] { 
                    header.Value.FileSequence.ToString("X8"),
                    File.GetDeviceFilename(_extractFiles, header.Value), 
                    header.Value.FileSize.ToSizeString(), 
                    header.Value.FileType, 
                    header.Value.FileDate, 
                    header.Value.FileTime, 
                    new string(header.Value.HardwareId).Trim('ÿ') 
                }){ Tag = header, StateImageIndex = imageIndex, ToolTipText = status[imageIndex] };
            
            return item;
        }

        /// <summary>
        /// Clicking a new column switches to it and keeps the current direction; clicking the same
        /// column again flips the direction. Example: sorted by column 1 ascending, a click on
        /// column 2 sorts it ascending and a second click sorts it descending. A new comparer is
        /// built because it captures column and order when constructed.
        /// </summary>
        private void SortExtractItemList(int column)
        {
            if (column != _sortColumnExtract)
                _sortColumnExtract = column;
            else
                listViewFilesExtract.Sorting = listViewFilesExtract.Sorting == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;

            listViewFilesExtract.ListViewItemSorter = new ListViewExtractComparer(column, listViewFilesExtract.Sorting);
            listViewFilesExtract.Sort();
        }

        private void ListViewFilesExtractColumnClick(object sender, ColumnClickEventArgs e)
        {
            SortExtractItemList(e.Column);
        }
        
        /// <summary>
        /// Worker-thread body for the extract tab. Headers are collected off the UI thread, and
        /// list changes are posted to the UI thread in order: clear first, fill later. An empty
        /// result is thrown as an error, so the catch clears the path box and reports it, just as
        /// it does for any other failure during the load.
        /// </summary>
        private void LoadExtractItems()
        {
            try
            {
                lock (this)
                {
                    listViewFilesExtract.BeginInvoke((MethodInvoker)delegate
                    {
                        listViewFilesExtract.Items.Clear();
                    });

                    // OnLoadFile fires during collection and reports progress on the status strip.
                    var extract = new HuaweiExtract(textBoxUpdateFile.Text, _extractFiles);
                    extract.OnLoadFile += OnLoadFile;

                    // Each key is the offset in the update file where that entry's data starts,
                    // which is where the read below seeks.
                    var headers = extract.CollectHeaders(Settings.Default.ExtractVerifyHeader);

                    if (headers.Count == 0)
                        throw new Exception("Invalid file...");

                    listViewFilesExtract.BeginInvoke((MethodInvoker)delegate
                    {
                        //Read headers for possible image type and add it as tooltip.
                        using (var file = new BinaryReader(new FileStream(textBoxUpdateFile.Text, FileMode.Open, FileAccess.Read, FileShare.Read)))
                        {
                            // ToArray runs the whole Select while the reader is still open; a lazy
                            // sequence would be read after the using block had closed the stream.
                            listViewFilesExtract.Items.AddRange(headers.Select(h =>
                                {
                                    file.BaseStream.Position = h.Key;
                                    // Reads at most 4096 bytes for type detection: an entry of 300
                                    // bytes reads 300, an entry of 1 MB reads 4096.
                                    byte[] buffer = file.ReadBytes((int)(h.Value.FileSize > 4096 ? 4096 : h.Value.FileSize));
                                    string type = Magic.Buffer(buffer);
                                    ListViewItem item = CreateItemFromHeaderSelection(h);

                                    // In case we have a status from the device profile concat the mime-type.
                                    if (!string.IsNullOrEmpty(item.ToolTipText))
                                        item.ToolTipText += Environment.NewLine;

                                    // The tooltip ends with the detected type, placed on its own
                                    // line after the status text when there is any.
                                    item.ToolTipText += type;

                                    return item;
                                }).ToArray());
                            
                            // Sorts by the remembered column and the current direction, so a
                            // reload keeps the user's sort.
                            listViewFilesExtract.ListViewItemSorter = new ListViewExtractComparer(_sortColumnExtract, listViewFilesExtract.Sorting);
                            listViewFilesExtract.Sort();
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                // Clearing the path box shows that no file is loaded. Invoke blocks the worker
                // until the message box is dismissed.
                textBoxUpdateFile.BeginInvoke((MethodInvoker)delegate
                {
                    textBoxUpdateFile.Clear();
                });
                Invoke((MethodInvoker)delegate { MessageBox.Show(this, ex.ToString()); });
            }
        }
        
        /// <summary>
        /// Asks for a target folder, then runs the extract action for the chosen headers inside a
        /// modal progress dialog. A cancelled dialog does nothing.
        /// </summary>
        private void ExtractFiles(HeaderSelection selected)
        {
            var folder = new FolderBrowserDialog { Description = Resources.ExtractFolderDescription };
            DialogResult result = folder.ShowDialog(this);

            if (result != DialogResult.OK)
                return;

            var progress = new ProgressForm(new ExtractProgressAction(textBoxUpdateFile.Text, _extractFiles, selected, folder.SelectedPath), "Extracting files ...");
            progress.ShowDialog(this);            
        }

        /// <summary>
        /// Asks for a zip path, then runs the zip action for the chosen headers in a modal progress
        /// dialog. A cancelled dialog does nothing.
        /// </summary>
        private void CreateZip(HeaderSelection selected)
        {
            var zipFile = new SaveFileDialog
            {
                DefaultExt = ".zip",
                Title = Resources.SaveUpdateZipTitle,
                Filter = Resources.UpdateZipFilter
            };

            DialogResult result = zipFile.ShowDialog(this);

            if (result != DialogResult.OK)
                return;

            var progress = new ProgressForm(new CreateZipProgressAction(textBoxUpdateFile.Text, _extractFiles, selected, zipFile.FileName), "Creating zip ...");
            progress.ShowDialog(this);
        }

        private void ToolStripMenuItemExtractClick(object sender, EventArgs e)
        {
            // Turns the selected rows back into a selection keyed by offset. The nullable cast
            // drops rows whose Tag is not an offset/header pair, and an empty selection returns
            // quietly.
            var headers = new HeaderSelection(listViewFilesExtract.SelectedItems.Cast<ListViewItem>()
                                                       .Select(i => i.Tag as KeyValuePair<Int64, FileHeader>?)
                                                       .Where(h => h.HasValue)
                                                       .Select(h => h.Value)
                                                       .ToDictionary(k => k.Key, v => v.Value));

            if (headers.Count == 0)
                return;

            ExtractFiles(headers);
        }

        private void ToolStripMenuItemExtractAllClick(object sender, EventArgs e)
        {
            // Same as Extract Selected, but over every row in the list.
            var headers = new HeaderSelection(listViewFilesExtract.Items.Cast<ListViewItem>()
                                                       .Select(i => i.Tag as KeyValuePair<Int64, FileHeader>?)
                                                       .Where(h => h.HasValue)
                                                       .Select(h => h.Value)
                                                       .ToDictionary(k => k.Key, v => v.Value));

            if (headers.Count == 0)
                return;
            
            ExtractFiles(headers);
        }

        private void ToolStripMenuItemCreateClick(object sender, EventArgs e)
        {
            // Keeps only the selected rows whose header the profile accepts as a valid device
            // file, the same rule that gives a row its Flashable icon. If none remain, the user is
            // told and nothing is zipped.
            var headers = new HeaderSelection(listViewFilesExtract.SelectedItems.Cast<ListViewItem>()
                                                       .Select(i => i.Tag as KeyValuePair<Int64, FileHeader>?)
                                                       .Where(h => h.HasValue)
                                                       .Select(h => h.Value)
                                                       .Where(v => File.IsDeviceFileValid(_extractFiles, v.Value))
                                                       .ToDictionary(k => k.Key, v => v.Value));

            if (headers.Count == 0)
            {
                MessageBox.Show(this, Resources.NotSuitableFilesSelected);
                return;
            }

            CreateZip(headers);
        }

        /// <summary>
        /// Progress is the current offset as a whole percent of the current size, so offset 512 of
        /// 2048 gives 25. This runs on the worker thread, so UpdateExtractStatus marshals it.
        /// </summary>
        private void OnLoadFile(object sender, FileArgs args)
        {
            UpdateExtractStatus("Loading: {0}% - Files: {1} - Profile: {2}", (int)((double)args.CurrentOffset / args.CurrentSize * 100), args.TotalSize, _extractProfile.Name);
        }

        /// <summary>
        /// Formats and writes the extract status label. It posts to the UI thread when called from
        /// another thread and writes directly otherwise.
        /// </summary>
        private void UpdateExtractStatus(string status, params object[] args)
        {
            if (statusStrip.InvokeRequired)
                statusStrip.BeginInvoke((MethodInvoker)delegate
                {
                    toolStripStatusLabelExtract.Text = string.Format(status, args);
                });
            else
                toolStripStatusLabelExtract.Text = string.Format(status, args);
        }

        #endregion Extract Tab

        #region Repack Tab

        /// <summary>
        /// Same direction rules as SortExtractItemList, using the repack column and the repack
        /// comparer.
        /// </summary>
        private void SortRepackItemList(int column)
        {
            if (column != _sortColumnRepack)
                _sortColumnRepack = column;
            else
                listViewFilesRepack.Sorting = listViewFilesRepack.Sorting == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;

            listViewFilesRepack.ListViewItemSorter = new ListViewRepackComparer(column, listViewFilesRepack.Sorting);
            listViewFilesRepack.Sort();
        }

        /// <summary>
        /// Builds one repack row from a name/header pair. Only Signature and Checksum profile
        /// entries give an icon and tooltip; this tab has no Flashable state. The same status-key
        /// rule as in CreateItemFromHeaderSelection applies.
        /// </summary>
        private ListViewItem CreateItemFromFileSelection(KeyValuePair<string, FileHeader> header)
        {
            var status = new Dictionary<int, string> { { -1, string.Empty }, { 1, "Signature" }, { 2, "Checksum" } };
            int imageIndex = -1;
            File entry = File.GetDeviceFile(_repackFiles, header.Value);
            
            if (entry != null)
            {
                switch (entry.Filetype)
                {
                    case FileType.Signature:
                    case FileType.Checksum:
                        imageIndex = (int)entry.Filetype;
                        break;
                }
            }
            
            // The key is a file name relative to the chosen folder. Size, date and time come from
            // the file on disk, not from the header. The date is written as year.month.day and the
            // time as 24-hour hour.minute.second.
            string filename = Path.Combine(textBoxPath.Text, header.Key);
            var file = new FileInfo(filename);
            
            var item = new ListViewItem(new[] { 
                header.Value.FileSequence.ToString("X8"), 
                header.Key, 
                file.Length.ToSizeString(), 
                header.Value.FileType, 
                file.LastWriteTime.ToString("yyyy.MM.dd"),
                file.LastWriteTime.ToString("HH.mm.ss"),
                new string(header.Value.HardwareId).Trim('ÿ') 
            }){ Tag = header, StateImageIndex = imageIndex, ToolTipText = status[imageIndex] };

            return item;
        }

        /// <summary>
        /// Worker-thread body for the repack tab, with the same shape as LoadExtractItems: clear,
        /// collect, then fill and sort on the UI thread. A non-empty result returns before the
        /// throw, so only an empty one reaches "No files found.", which the catch reports after
        /// clearing the folder box.
        /// </summary>
        private void LoadRepackItems()
        {
            try
            {
                lock (this)
                {
                    listViewFilesRepack.BeginInvoke((MethodInvoker)delegate
                    {
                        listViewFilesRepack.Items.Clear();
                    });

                    // Only the folder is given here; the profile file list goes to the repack
                    // action later, in RepackFiles.
                    var repack = new HuaweiRepack(textBoxPath.Text, null);
                    repack.OnLoadFile += OnLoadPath;

                    var files = repack.CollectFiles(Settings.Default.RepackVerifyHeader);

                    if (files.Count > 0)
                    {
                        listViewFilesRepack.BeginInvoke((MethodInvoker)delegate
                        {
                            listViewFilesRepack.Items.AddRange(files.Select(CreateItemFromFileSelection).ToArray());
                            listViewFilesRepack.ListViewItemSorter = new ListViewRepackComparer(_sortColumnRepack, listViewFilesRepack.Sorting);
                            listViewFilesRepack.Sort();
                        });

                        return;
                    }

                    throw new Exception("No files found.");
                }
            }
            catch (Exception ex)
            {
                textBoxPath.BeginInvoke((MethodInvoker)delegate
                {
                    textBoxPath.Clear();
                });
                Invoke((MethodInvoker)delegate { MessageBox.Show(this, ex.ToString()); });
            }
        }

        /// <summary>
        /// Stores the repack profile and its file list before the worker starts; the toggle
        /// commands then edit that list. The lock waits for any earlier repack load to finish.
        /// </summary>
        private void ButtonBrowseRepackClick(object sender, EventArgs e)
        {
            FolderBrowserDialog folder = new FolderBrowserDialog { Description = Resources.RepackFolderDescription };
            DialogResult result = folder.ShowDialog(this);

            if (result != DialogResult.OK)
                return;

            textBoxPath.Text = folder.SelectedPath;

            lock (this)
            {
                _repackProfile = (Profile)comboBoxProfile.SelectedItem;
                _repackFiles = _repackProfile.GetFiles();
                var thread = new Thread(LoadRepackItems) { IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }

        private void ListViewFilesRepackColumnClick(object sender, ColumnClickEventArgs e)
        {
            SortRepackItemList(e.Column);
        }

        /// <summary>
        /// Pairs every row in the list, not just the selection, with its profile entry, and drops
        /// rows the profile does not know. If no row is Checksum or no row is Signature, a yes/no
        /// prompt appears and No cancels. Every Checksum and Signature row is then added to the
        /// selection unless a name equal to it ignoring case is already there. Example: selecting
        /// only data row D while C is Checksum and S is Signature repacks D, C and S.
        /// </summary>
        private void RepackFiles(FileSelection selected)
        {
            List<KeyValuePair<File, KeyValuePair<string, FileHeader>>> headers = listViewFilesRepack.Items.Cast<ListViewItem>()
                                                                .Select(i => i.Tag as KeyValuePair<string, FileHeader>?)
                                                                .Where(h => h.HasValue)
                                                                .Select(h => h.Value)
                                                                .Distinct()
                                                                .Select(h => new KeyValuePair<File, KeyValuePair<string, FileHeader>>(File.GetDeviceFile(_repackFiles, h.Value), h))
                                                                .Where(h => h.Key != null)
                                                                .ToList();

            if ((headers.Count(f => f.Key.Filetype == FileType.Checksum) == 0 || headers.Count(f => f.Key.Filetype == FileType.Signature) == 0) 
                && MessageBox.Show(Resources.NoSignatureOrCrc, Resources.Repack, MessageBoxButtons.YesNo) == DialogResult.No)
                return;

            var images = headers.Where(m => m.Key.Filetype == FileType.Checksum || m.Key.Filetype == FileType.Signature).Select(m => m.Value).ToList();

            images.ForEach(n =>
            {
                if (selected.Any(s => s.Key.Equals(n.Key, StringComparison.OrdinalIgnoreCase)) == false)
                    selected.Add(n.Key, n.Value);
            });

            var update = new SaveFileDialog
                {
                    DefaultExt = ".app",
                    FileName = "UPDATE.APP",
                    Title = Resources.SaveUpdateFolderTitle,
                    Filter = Resources.UpdateFileFilter
                };

            DialogResult result = update.ShowDialog(this);

            if (result != DialogResult.OK)
                return;
            
            // The repack action receives the folder, the current profile file list including any
            // toggles, the final selection and the target path.
            var progress = new ProgressForm(new RepackProgressAction(textBoxPath.Text, _repackFiles, selected, update.FileName), "Repacking files ...");
            progress.ShowDialog(this);
        }

        /// <summary>
        /// Distinct drops repeated pairs from the selected rows before the dictionary is built,
        /// which is keyed by file name.
        /// </summary>
        private void ToolStripMenuItemRepackClick(object sender, EventArgs e)
        {
            var files = new FileSelection(listViewFilesRepack.SelectedItems.Cast<ListViewItem>()
                                                       .Select(i => i.Tag as KeyValuePair<string, FileHeader>?)
                                                       .Where(h => h.HasValue)
                                                       .Select(h => h.Value)
                                                       .Distinct()
                                                       .ToDictionary(k => k.Key, v => v.Value));

            if (files.Count == 0)
                return;
            
            RepackFiles(files);            
        }

        /// <summary>
        /// Every row in the list. There is no Distinct step here before the name-keyed dictionary
        /// is built.
        /// </summary>
        private void ToolStripMenuItemRepackAllClick(object sender, EventArgs e)
        {
            var files = new FileSelection(listViewFilesRepack.Items.Cast<ListViewItem>()
                                                       .Select(i => i.Tag as KeyValuePair<string, FileHeader>?)
                                                       .Where(h => h.HasValue)
                                                       .Select(h => h.Value)
                                                       .ToDictionary(k => k.Key, v => v.Value));

            if (files.Count == 0)
                return;
            
            RepackFiles(files);
        }

        /// <summary>
        /// Progress is the total offset as a whole percent of the total size, so 3 of 12 gives 25.
        /// </summary>
        private void OnLoadPath(object sender, FileArgs args)
        {
            UpdateRepackStatus("Loading: {0}% - Files: {1} - Profile: {2}", (int)((double)args.TotalOffset / args.TotalSize * 100), args.TotalSize, _repackProfile.Name);
        }

        private void UpdateRepackStatus(string status, params object[] args)
        {
            if (statusStrip.InvokeRequired)
                statusStrip.BeginInvoke((MethodInvoker)delegate
                {
                    toolStripStatusLabelRepack.Text = string.Format(status, args);
                });
            else
                toolStripStatusLabelRepack.Text = string.Format(status, args);
        }

        /// <summary>
        /// Moves the checksum mark to the first selected row, or removes it when that row already
        /// has it. All profile entries for the selected header are removed, then all Checksum
        /// entries of any row. A new Checksum entry is created for the selected header only if it
        /// was not Checksum before. Example: A is Checksum and the user toggles B, so A's entry
        /// goes and B gets one; toggling B again leaves no Checksum row. A selected Signature row
        /// loses its Signature entry.
        /// </summary>
        private void ToolStripMenuItemChecksumClick(object sender, EventArgs e)
        {
            var selected = listViewFilesRepack.SelectedItems.Cast<ListViewItem>()
                                                            .Select(i => i.Tag as KeyValuePair<string, FileHeader>?)
                                                            .FirstOrDefault();

            if (!selected.HasValue)
                return;

            File file = File.GetDeviceFile(_repackFiles, selected.Value.Value);

            var headers = listViewFilesRepack.Items.Cast<ListViewItem>()
                                                                .Select(i => i.Tag as KeyValuePair<string, FileHeader>?)
                                                                .Where(h => h.HasValue)
                                                                .Select(h => h.Value)
                                                                .Distinct()
                                                                .Select(h => new KeyValuePair<File, KeyValuePair<string, FileHeader>>(File.GetDeviceFile(_repackFiles, h.Value), h))
                                                                .ToList();

            //Delete all entries which refer to the selected header
            headers.Where(h => h.Key != null && h.Value.Equals(selected.Value)).ToList().ForEach(f => _repackFiles.Remove(f.Key));

            //Delete all old checksums
            headers.Where(h => h.Key != null && h.Key.Filetype == FileType.Checksum).Select(h => h.Key).ToList().ForEach(f => _repackFiles.Remove(f));
            
            // The file variable was looked up before the removals, so it still tells whether the
            // selected row was Checksum.
            if (file == null || file.Filetype != FileType.Checksum)
                _repackFiles.Add(File.Create(selected.Value.Value, "checksum"));

            // Icons follow the list edit: every checksum icon is cleared, then the selected row
            // gets icon 2 or none. Refresh redraws the state images.
            listViewFilesRepack.Items.Cast<ListViewItem>().Where(l => l.StateImageIndex == 2).ToList().ForEach(l => l.StateImageIndex = -1);
            ListViewItem item = listViewFilesRepack.SelectedItems.Cast<ListViewItem>().First();
            item.StateImageIndex = file == null || file.Filetype != FileType.Checksum ? 2 : -1;
            listViewFilesRepack.Refresh();
        }

        /// <summary>
        /// Same steps as the checksum toggle, but for Signature entries and icon 1. The mark moves
        /// to the first selected row or is removed from it, and a selected Checksum row loses its
        /// Checksum entry.
        /// </summary>
        private void ToolStripMenuItemSignatureClick(object sender, EventArgs e)
        {
            var selected = listViewFilesRepack.SelectedItems.Cast<ListViewItem>()
                                                            .Select(i => i.Tag as KeyValuePair<string, FileHeader>?)
                                                            .FirstOrDefault();


            if (!selected.HasValue)
                return;

            File file = File.GetDeviceFile(_repackFiles, selected.Value.Value);

            var headers = listViewFilesRepack.Items.Cast<ListViewItem>()
                                                                .Select(i => i.Tag as KeyValuePair<string, FileHeader>?)
                                                                .Where(h => h.HasValue)
                                                                .Select(h => h.Value)
                                                                .Distinct()
                                                                .Select(h => new KeyValuePair<File, KeyValuePair<string, FileHeader>>(File.GetDeviceFile(_repackFiles, h.Value), h))
                                                                .ToList();

            //Delete all entries which refer to the selected header
            headers.Where(h => h.Key != null && h.Value.Equals(selected.Value)).ToList().ForEach(f => _repackFiles.Remove(f.Key));

            //Delete all old signatures
            headers.Where(h => h.Key != null && h.Key.Filetype == FileType.Signature).Select(h => h.Key).ToList().ForEach(f => _repackFiles.Remove(f));

            if (file == null || file.Filetype != FileType.Signature)
                _repackFiles.Add(File.Create(selected.Value.Value, "signature"));

            listViewFilesRepack.Items.Cast<ListViewItem>().Where(l => l.StateImageIndex == 1).ToList().ForEach(l => l.StateImageIndex = -1);
            ListViewItem item = listViewFilesRepack.SelectedItems.Cast<ListViewItem>().First();
            item.StateImageIndex = file == null || file.Filetype != FileType.Signature ? 1 : -1;
            listViewFilesRepack.Refresh();
        }

        #endregion Repack Tab

        #region Settings Tab
        
        /// <summary>
        /// Called from Load after the profile combo has been filled.
        /// </summary>
        private void LoadSettings()
        {
            Size = Settings.Default.WindowSize;
            // Mono centres a CenterScreen form again after Load; Manual keeps the saved place.
            StartPosition = FormStartPosition.Manual;
            Location = Settings.Default.WindowLocation;

            // A saved position beyond the right or bottom edge of the virtual screen is recentred
            // on that axis over the primary monitor. With a 1920-wide monitor, a saved X of 2500
            // and a width of 995, X becomes (1920 - 995) / 2 = 462.
            if (Location.X > SystemInformation.VirtualScreen.Width)
                Location = new Point((SystemInformation.PrimaryMonitorSize.Width - Size.Width) / 2, Location.Y);

            if (Location.Y > SystemInformation.VirtualScreen.Height)
                Location = new Point(Location.X, (SystemInformation.PrimaryMonitorSize.Height - Size.Height) / 2);

            if (Settings.Default.WindowMaximised)
                WindowState = FormWindowState.Maximized;

            // Each assignment fires its control's change handler, which writes the same value back
            // to Settings.Default.
            checkBoxExtractVerifyFile.Checked = Settings.Default.ExtractVerifyFile;
            checkBoxExtractVerifyHeader.Checked = Settings.Default.ExtractVerifyHeader;
            checkBoxRepackVerifyHeader.Checked = Settings.Default.RepackVerifyHeader;
            checkBoxUpdateTimestamps.Checked = Settings.Default.UpdateTimestamps;
            checkBoxKeepTimestamps.Checked = Settings.Default.KeepTimestamps;
            comboBoxCompressionLevel.SelectedItem = Settings.Default.ExtractCompressionLevel;
            comboBoxAlgorithm.SelectedItem = Settings.Default.SignAlgorithm;
            // Picks the profile whose name matches the last used one ignoring case, or else the
            // first profile, or null when there are no profiles.
            comboBoxProfile.SelectedItem = comboBoxProfile.Items.Cast<Profile>().FirstOrDefault(p => p.Name.Equals(Settings.Default.LastUsedProfile, StringComparison.OrdinalIgnoreCase)) ??
                                           comboBoxProfile.Items.Cast<Profile>().FirstOrDefault();
            textBoxKeyFile.Text = Settings.Default.SignKeyFile;
        }

        /// <summary>
        /// A maximised window stores its restore bounds, so the next start returns to the normal
        /// size and place. A minimised window leaves the stored placement as it was. All other
        /// settings are saved as well.
        /// </summary>
        private void SaveSettings()
        {
            switch (WindowState)
            {
                case FormWindowState.Maximized:
                    Settings.Default.WindowSize = RestoreBounds.Size;
                    Settings.Default.WindowMaximised = true;
                    Settings.Default.WindowLocation = RestoreBounds.Location;
                    break;

                case FormWindowState.Normal:
                    Settings.Default.WindowSize = Size;
                    Settings.Default.WindowMaximised = false;
                    Settings.Default.WindowLocation = Location;
                    break;
            }

            Settings.Default.Save();
        }

        /// <summary>
        /// These handlers only change settings in memory; the values are written out on close or by
        /// the Save button. The verify-header value is read by the next extract load.
        /// </summary>
        private void CheckBoxExtractVerifyHeaderCheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.ExtractVerifyHeader = checkBoxExtractVerifyHeader.Checked;
        }

        private void CheckBoxExtractVerifyFileCheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.ExtractVerifyFile = checkBoxExtractVerifyFile.Checked;
        }

        private void CheckBoxKeepTimestampsCheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.KeepTimestamps = checkBoxKeepTimestamps.Checked;
        }

        private void CheckBoxUpdateTimestampsCheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.UpdateTimestamps = checkBoxUpdateTimestamps.Checked;
        }

        private void ComboBoxCompressionLevelSelectedValueChanged(object sender, EventArgs e)
        {
            // Unboxing needs the item to be a boxed short, which the 0-9 loop in InitializeForm
            // supplies.
            Settings.Default.ExtractCompressionLevel = (short)comboBoxCompressionLevel.SelectedItem;
        }

        private void CheckBoxRepackVerifyHeaderCheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.RepackVerifyHeader = checkBoxRepackVerifyHeader.Checked;
        }

        private void ComboBoxAlgorithmSelectedValueChanged(object sender, EventArgs e)
        {
            Settings.Default.SignAlgorithm = comboBoxAlgorithm.SelectedItem.ToString();
        }

        private void ComboBoxProfileSelectedValueChanged(object sender, EventArgs e)
        {
            // Stores the profile's name, which LoadSettings later matches ignoring case.
            Settings.Default.LastUsedProfile = ((Profile)comboBoxProfile.SelectedItem).Name;
        }

        private void TextBoxKeyFileTextChanged(object sender, EventArgs e)
        {
            Settings.Default.SignKeyFile = textBoxKeyFile.Text;
        }

        /// <summary>
        /// Writes the current settings immediately instead of waiting for the form to close.
        /// </summary>
        private void ButtonSettingsSaveClick(object sender, EventArgs e)
        {
            Settings.Default.Save();
        }

        /// <summary>
        /// Cancelling leaves the key path unchanged. A new path reaches the settings through
        /// TextBoxKeyFileTextChanged.
        /// </summary>
        private void ButtonKeyFileClick(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog
            {
                DefaultExt = ".pem",
                Title = Resources.OpenKeyFileTitle,
                Filter = Resources.OpenKeyFileFilter
            };

            DialogResult result = openFile.ShowDialog();

            if (result != DialogResult.OK)
                return;

            textBoxKeyFile.Text = openFile.FileName;
        }
        
        #endregion

        #region Comparers

        /// <summary>
        /// Column 0 compares the sequence as a number rather than as hex text, column 1 compares
        /// the name ordinally and case-sensitively, and column 2 compares the byte size rather than
        /// the formatted text. The other columns compare their text as column 1 does. Tag must be
        /// an offset/header pair, or the cast throws.
        /// </summary>
        private class ListViewExtractComparer : IComparer
        {
            private readonly int _col;
            private readonly SortOrder _order;

            public ListViewExtractComparer(int column, SortOrder order)
            {
                _col = column;
                _order = order;
            }

            /// <summary>
            /// Descending simply negates the ascending result, so equal items give 0 in both
            /// directions.
            /// </summary>
            public int Compare(object x, object y)
            {
                int result;
                var itemX = (ListViewItem)x;
                var itemY = (ListViewItem)y;
                var headerX = (KeyValuePair<Int64, FileHeader>)itemX.Tag;
                var headerY = (KeyValuePair<Int64, FileHeader>)itemY.Tag;

                switch (_col)
                {
                    case 0:
                        result = headerX.Value.FileSequence.CompareTo(headerY.Value.FileSequence);
                        break;

                    case 1:
                    default:
                        result = string.Compare(itemX.SubItems[_col].Text, itemY.SubItems[_col].Text, StringComparison.Ordinal);
                        break;

                    case 2:
                        result = headerX.Value.FileSize.CompareTo(headerY.Value.FileSize);
                        break;
                }

                if (_order == SortOrder.Descending)
                    result *= -1;

                return result;
            }
        }

        /// <summary>
        /// Repack counterpart of ListViewExtractComparer, where Tag must be a name/header pair.
        /// Column 0 compares FileSequence. Column 2 compares the header's FileSize, not the disk
        /// length shown in the Size cell. The other columns compare cell text ordinally and
        /// case-sensitively.
        /// </summary>
        private class ListViewRepackComparer : IComparer
        {
            private readonly int _col;
            private readonly SortOrder _order;

            public ListViewRepackComparer(int column, SortOrder order)
            {
                _col = column;
                _order = order;
            }

            public int Compare(object x, object y)
            {
                int result;
                var itemX = (ListViewItem)x;
                var itemY = (ListViewItem)y;
                var headerX = (KeyValuePair<string, FileHeader>)itemX.Tag;
                var headerY = (KeyValuePair<string, FileHeader>)itemY.Tag;

                switch (_col)
                {
                    case 0:
                        result = headerX.Value.FileSequence.CompareTo(headerY.Value.FileSequence);
                        break;

                    case 1:
                    default:
                        // Ordinal text order works for the Date and Time cells because their
                        // formats run from the largest unit to the smallest with fixed widths.
                        result = string.Compare(itemX.SubItems[_col].Text, itemY.SubItems[_col].Text, StringComparison.Ordinal);
                        break;

                    case 2:
                        result = headerX.Value.FileSize.CompareTo(headerY.Value.FileSize);
                        break;
                }

                if (_order == SortOrder.Descending)
                    result *= -1;

                return result;
            }
        }

        #endregion Comparers

        #region Designer

        /// <summary>
        /// Owns the context menus and the image list, so Dispose releases them.
        /// </summary>
        private IContainer components;
        private TextBox textBoxUpdateFile;
        private Button buttonBrowseExtract;
        private ListView listViewFilesExtract;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ContextMenuStrip contextMenuStripExtract;
        private ToolStripMenuItem toolStripMenuItemExtract;
        private ToolStripMenuItem toolStripMenuItemCreate;
        private StatusStrip statusStrip;
        private ToolStripMenuItem toolStripMenuItemExtractAll;
        private ColumnHeader columnHeader6;
        private TabControl tabControl;
        private TabPage tabPageExtract;
        private TabPage tabPageRepack;
        private ImageList imageList;
        private ToolStripStatusLabel toolStripStatusLabelExtract;
        private ToolStripStatusLabel toolStripStatusLabelRepack;
        private ColumnHeader columnHeader7;
        private Button buttonBrowseRepack;
        private TextBox textBoxPath;
        private ListView listViewFilesRepack;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader14;
        private ContextMenuStrip contextMenuStripRepack;
        private ToolStripMenuItem toolStripMenuItemRepack;
        private ToolStripMenuItem toolStripMenuItemRepackAll;
        private TabPage tabPageSettings;
        private GroupBox groupBoxExtract;
        private ComboBox comboBoxCompressionLevel;
        private CheckBox checkBoxExtractVerifyFile;
        private CheckBox checkBoxExtractVerifyHeader;
        private Label labelCompressionLevel;
        private GroupBox groupBoxRepack;
        private CheckBox checkBoxRepackVerifyHeader;
        private Button buttonSettingsSave;
        private Label labelDevice;
        private ComboBox comboBoxProfile;
        private GroupBox groupBoxProfile;
        private ToolStripMenuItem toolStripMenuItemChecksum;
        private ToolStripMenuItem toolStripMenuItemSignature;
        private GroupBox groupBoxSign;
        private ComboBox comboBoxAlgorithm;
        private Label labelAlgorithm;
        private TextBox textBoxKeyFile;
        private Label labelKeyFile;
        private Button buttonKeyFile;
        private CheckBox checkBoxUpdateTimestamps;
        private GroupBox groupBoxUpdateFile;
        private GroupBox groupBoxPath;
        private CheckBox checkBoxKeepTimestamps;

        /// <summary>
        /// Releases the components container before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires every event handler, including Load and FormClosing, so it
        /// must run before InitializeForm. The extract list adds the Type header (columnHeader6)
        /// fourth, which gives the column order that the row builders and comparers index by. Image
        /// list slots 0, 1 and 2 are the state icons used for Flashable, Signature and Checksum.
        /// LoadSettings replaces the CenterScreen start position set here with Manual.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            var resources = new ComponentResourceManager(typeof(MainForm));
            this.buttonBrowseExtract = new Button();
            this.textBoxUpdateFile = new TextBox();
            this.listViewFilesExtract = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader7 = new ColumnHeader();
            this.contextMenuStripExtract = new ContextMenuStrip(this.components);
            this.toolStripMenuItemExtract = new ToolStripMenuItem();
            this.toolStripMenuItemExtractAll = new ToolStripMenuItem();
            this.toolStripMenuItemCreate = new ToolStripMenuItem();
            this.imageList = new ImageList(this.components);
            this.statusStrip = new StatusStrip();
            this.toolStripStatusLabelExtract = new ToolStripStatusLabel();
            this.toolStripStatusLabelRepack = new ToolStripStatusLabel();
            this.tabControl = new TabControl();
            this.tabPageExtract = new TabPage();
            this.groupBoxUpdateFile = new GroupBox();
            this.tabPageRepack = new TabPage();
            this.groupBoxPath = new GroupBox();
            this.textBoxPath = new TextBox();
            this.buttonBrowseRepack = new Button();
            this.listViewFilesRepack = new ListView();
            this.columnHeader8 = new ColumnHeader();
            this.columnHeader9 = new ColumnHeader();
            this.columnHeader10 = new ColumnHeader();
            this.columnHeader11 = new ColumnHeader();
            this.columnHeader12 = new ColumnHeader();
            this.columnHeader13 = new ColumnHeader();
            this.columnHeader14 = new ColumnHeader();
            this.contextMenuStripRepack = new ContextMenuStrip(this.components);
            this.toolStripMenuItemRepack = new ToolStripMenuItem();
            this.toolStripMenuItemRepackAll = new ToolStripMenuItem();
            this.toolStripMenuItemChecksum = new ToolStripMenuItem();
            this.toolStripMenuItemSignature = new ToolStripMenuItem();
            this.tabPageSettings = new TabPage();
            this.groupBoxSign = new GroupBox();
            this.buttonKeyFile = new Button();
            this.textBoxKeyFile = new TextBox();
            this.labelKeyFile = new Label();
            this.comboBoxAlgorithm = new ComboBox();
            this.labelAlgorithm = new Label();
            this.buttonSettingsSave = new Button();
            this.groupBoxRepack = new GroupBox();
            this.checkBoxUpdateTimestamps = new CheckBox();
            this.checkBoxRepackVerifyHeader = new CheckBox();
            this.groupBoxExtract = new GroupBox();
            this.checkBoxKeepTimestamps = new CheckBox();
            this.labelCompressionLevel = new Label();
            this.comboBoxCompressionLevel = new ComboBox();
            this.checkBoxExtractVerifyFile = new CheckBox();
            this.checkBoxExtractVerifyHeader = new CheckBox();
            this.labelDevice = new Label();
            this.comboBoxProfile = new ComboBox();
            this.groupBoxProfile = new GroupBox();
            this.contextMenuStripExtract.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageExtract.SuspendLayout();
            this.groupBoxUpdateFile.SuspendLayout();
            this.tabPageRepack.SuspendLayout();
            this.groupBoxPath.SuspendLayout();
            this.contextMenuStripRepack.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.groupBoxSign.SuspendLayout();
            this.groupBoxRepack.SuspendLayout();
            this.groupBoxExtract.SuspendLayout();
            this.groupBoxProfile.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonBrowseExtract
            // 
            this.buttonBrowseExtract.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonBrowseExtract.BackgroundImageLayout = ImageLayout.Stretch;
            this.buttonBrowseExtract.Location = new Point(929, 20);
            this.buttonBrowseExtract.Name = "buttonBrowseExtract";
            this.buttonBrowseExtract.Size = new Size(28, 25);
            this.buttonBrowseExtract.TabIndex = 4;
            this.buttonBrowseExtract.Text = "...";
            this.buttonBrowseExtract.UseVisualStyleBackColor = true;
            this.buttonBrowseExtract.Click += ButtonBrowseExtractClick;
            // 
            // textBoxUpdateFile
            // 
            this.textBoxUpdateFile.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxUpdateFile.BackColor = Color.White;
            this.textBoxUpdateFile.Location = new Point(6, 21);
            this.textBoxUpdateFile.Name = "textBoxUpdateFile";
            this.textBoxUpdateFile.ReadOnly = true;
            this.textBoxUpdateFile.Size = new Size(917, 22);
            this.textBoxUpdateFile.TabIndex = 2;
            // 
            // listViewFilesExtract
            // 
            this.listViewFilesExtract.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listViewFilesExtract.Columns.AddRange(new[] { this.columnHeader1, this.columnHeader2, this.columnHeader3, this.columnHeader6, this.columnHeader4, this.columnHeader5, this.columnHeader7 });
            this.listViewFilesExtract.ContextMenuStrip = this.contextMenuStripExtract;
            this.listViewFilesExtract.FullRowSelect = true;
            this.listViewFilesExtract.Location = new Point(6, 68);
            this.listViewFilesExtract.Name = "listViewFilesExtract";
            this.listViewFilesExtract.ShowItemToolTips = true;
            this.listViewFilesExtract.Size = new Size(963, 370);
            this.listViewFilesExtract.Sorting = SortOrder.Ascending;
            this.listViewFilesExtract.StateImageList = this.imageList;
            this.listViewFilesExtract.TabIndex = 4;
            this.listViewFilesExtract.UseCompatibleStateImageBehavior = false;
            this.listViewFilesExtract.View = View.Details;
            this.listViewFilesExtract.ColumnClick += ListViewFilesExtractColumnClick;
            this.listViewFilesExtract.MouseDoubleClick += ListViewFilesExtractMouseDoubleClick;
            // 
            // column headers (extract)
            // 
            this.columnHeader1.Text = "Sequence";
            this.columnHeader1.Width = 120;
            this.columnHeader2.Text = "File";
            this.columnHeader2.Width = 120;
            this.columnHeader3.Text = "Size";
            this.columnHeader3.Width = 120;
            this.columnHeader6.Text = "Type";
            this.columnHeader6.Width = 100;
            this.columnHeader4.Text = "Date";
            this.columnHeader4.Width = 120;
            this.columnHeader5.Text = "Time";
            this.columnHeader5.Width = 120;
            this.columnHeader7.Text = "Device";
            this.columnHeader7.Width = 120;
            // 
            // contextMenuStripExtract
            // 
            this.contextMenuStripExtract.Items.AddRange(new ToolStripItem[] { this.toolStripMenuItemExtract, this.toolStripMenuItemExtractAll, this.toolStripMenuItemCreate });
            this.contextMenuStripExtract.Name = "contextMenuStripExtract";
            this.contextMenuStripExtract.Size = new Size(214, 76);
            // 
            // toolStripMenuItemExtract
            // 
            this.toolStripMenuItemExtract.Name = "toolStripMenuItemExtract";
            this.toolStripMenuItemExtract.Size = new Size(213, 24);
            this.toolStripMenuItemExtract.Text = "Extract Selected";
            this.toolStripMenuItemExtract.Click += ToolStripMenuItemExtractClick;
            // 
            // toolStripMenuItemExtractAll
            // 
            this.toolStripMenuItemExtractAll.Name = "toolStripMenuItemExtractAll";
            this.toolStripMenuItemExtractAll.Size = new Size(213, 24);
            this.toolStripMenuItemExtractAll.Text = "Extract All";
            this.toolStripMenuItemExtractAll.Click += ToolStripMenuItemExtractAllClick;
            // 
            // toolStripMenuItemCreate
            // 
            this.toolStripMenuItemCreate.Name = "toolStripMenuItemCreate";
            this.toolStripMenuItemCreate.Size = new Size(213, 24);
            this.toolStripMenuItemCreate.Text = "Create Flashable Zip";
            this.toolStripMenuItemCreate.Click += ToolStripMenuItemCreateClick;
            // 
            // imageList
            // 
            this.imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, "1378949115_27251.ico");
            this.imageList.Images.SetKeyName(1, "mini_key.ico");
            this.imageList.Images.SetKeyName(2, "bullet_star.ico");
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] { this.toolStripStatusLabelExtract, this.toolStripStatusLabelRepack });
            this.statusStrip.Location = new Point(0, 542);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new Size(995, 22);
            this.statusStrip.TabIndex = 5;
            this.statusStrip.Text = "statusStrip";
            // 
            // toolStripStatusLabelExtract
            // 
            this.toolStripStatusLabelExtract.Name = "toolStripStatusLabelExtract";
            this.toolStripStatusLabelExtract.Size = new Size(0, 17);
            // 
            // toolStripStatusLabelRepack
            // 
            this.toolStripStatusLabelRepack.Name = "toolStripStatusLabelRepack";
            this.toolStripStatusLabelRepack.Size = new Size(0, 17);
            this.toolStripStatusLabelRepack.Visible = false;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl.Controls.Add(this.tabPageExtract);
            this.tabControl.Controls.Add(this.tabPageRepack);
            this.tabControl.Controls.Add(this.tabPageSettings);
            this.tabControl.Location = new Point(5, 61);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new Size(986, 475);
            this.tabControl.TabIndex = 6;
            this.tabControl.SelectedIndexChanged += TabControlSelectIndexChanged;
            // 
            // tabPageExtract
            // 
            this.tabPageExtract.BackColor = Color.WhiteSmoke;
            this.tabPageExtract.BorderStyle = BorderStyle.FixedSingle;
            this.tabPageExtract.Controls.Add(this.groupBoxUpdateFile);
            this.tabPageExtract.Controls.Add(this.listViewFilesExtract);
            this.tabPageExtract.Location = new Point(4, 25);
            this.tabPageExtract.Name = "tabPageExtract";
            this.tabPageExtract.Padding = new Padding(3);
            this.tabPageExtract.Size = new Size(978, 446);
            this.tabPageExtract.TabIndex = 0;
            this.tabPageExtract.Text = "Extract";
            // 
            // groupBoxUpdateFile
            // 
            this.groupBoxUpdateFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxUpdateFile.Controls.Add(this.textBoxUpdateFile);
            this.groupBoxUpdateFile.Controls.Add(this.buttonBrowseExtract);
            this.groupBoxUpdateFile.Location = new Point(6, 6);
            this.groupBoxUpdateFile.Name = "groupBoxUpdateFile";
            this.groupBoxUpdateFile.Size = new Size(963, 56);
            this.groupBoxUpdateFile.TabIndex = 5;
            this.groupBoxUpdateFile.TabStop = false;
            this.groupBoxUpdateFile.Text = "Update file";
            // 
            // tabPageRepack
            // 
            this.tabPageRepack.BackColor = Color.WhiteSmoke;
            this.tabPageRepack.BorderStyle = BorderStyle.FixedSingle;
            this.tabPageRepack.Controls.Add(this.groupBoxPath);
            this.tabPageRepack.Controls.Add(this.listViewFilesRepack);
            this.tabPageRepack.Location = new Point(4, 25);
            this.tabPageRepack.Name = "tabPageRepack";
            this.tabPageRepack.Padding = new Padding(3);
            this.tabPageRepack.Size = new Size(978, 446);
            this.tabPageRepack.TabIndex = 1;
            this.tabPageRepack.Text = "Repack";
            // 
            // groupBoxPath
            // 
            this.groupBoxPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxPath.Controls.Add(this.textBoxPath);
            this.groupBoxPath.Controls.Add(this.buttonBrowseRepack);
            this.groupBoxPath.Location = new Point(6, 6);
            this.groupBoxPath.Name = "groupBoxPath";
            this.groupBoxPath.Size = new Size(963, 56);
            this.groupBoxPath.TabIndex = 6;
            this.groupBoxPath.TabStop = false;
            this.groupBoxPath.Text = "Path";
            // 
            // textBoxPath
            // 
            this.textBoxPath.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxPath.BackColor = Color.White;
            this.textBoxPath.Location = new Point(6, 21);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.ReadOnly = true;
            this.textBoxPath.Size = new Size(917, 22);
            this.textBoxPath.TabIndex = 2;
            // 
            // buttonBrowseRepack
            // 
            this.buttonBrowseRepack.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonBrowseRepack.Location = new Point(929, 20);
            this.buttonBrowseRepack.Name = "buttonBrowseRepack";
            this.buttonBrowseRepack.Size = new Size(28, 25);
            this.buttonBrowseRepack.TabIndex = 4;
            this.buttonBrowseRepack.Text = "...";
            this.buttonBrowseRepack.UseVisualStyleBackColor = true;
            this.buttonBrowseRepack.Click += ButtonBrowseRepackClick;
            // 
            // listViewFilesRepack
            // 
            this.listViewFilesRepack.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listViewFilesRepack.Columns.AddRange(new[] { this.columnHeader8, this.columnHeader9, this.columnHeader10, this.columnHeader11, this.columnHeader12, this.columnHeader13, this.columnHeader14 });
            this.listViewFilesRepack.ContextMenuStrip = this.contextMenuStripRepack;
            this.listViewFilesRepack.FullRowSelect = true;
            this.listViewFilesRepack.Location = new Point(6, 68);
            this.listViewFilesRepack.Name = "listViewFilesRepack";
            this.listViewFilesRepack.ShowItemToolTips = true;
            this.listViewFilesRepack.Size = new Size(963, 370);
            this.listViewFilesRepack.Sorting = SortOrder.Ascending;
            this.listViewFilesRepack.StateImageList = this.imageList;
            this.listViewFilesRepack.TabIndex = 5;
            this.listViewFilesRepack.UseCompatibleStateImageBehavior = false;
            this.listViewFilesRepack.View = View.Details;
            this.listViewFilesRepack.ColumnClick += ListViewFilesRepackColumnClick;
            // 
            // column headers (repack)
            // 
            this.columnHeader8.Text = "Sequence";
            this.columnHeader8.Width = 120;
            this.columnHeader9.Text = "File";
            this.columnHeader9.Width = 120;
            this.columnHeader10.Text = "Size";
            this.columnHeader10.Width = 120;
            this.columnHeader11.Text = "Type";
            this.columnHeader11.Width = 100;
            this.columnHeader12.Text = "Date";
            this.columnHeader12.Width = 120;
            this.columnHeader13.Text = "Time";
            this.columnHeader13.Width = 120;
            this.columnHeader14.Text = "Device";
            this.columnHeader14.Width = 120;
            // 
            // contextMenuStripRepack
            // 
            this.contextMenuStripRepack.Items.AddRange(new ToolStripItem[] { this.toolStripMenuItemRepack, this.toolStripMenuItemRepackAll, this.toolStripMenuItemChecksum, this.toolStripMenuItemSignature });
            this.contextMenuStripRepack.Name = "contextMenuStripRepack";
            this.contextMenuStripRepack.Size = new Size(194, 100);
            // 
            // toolStripMenuItemRepack
            // 
            this.toolStripMenuItemRepack.Name = "toolStripMenuItemRepack";
            this.toolStripMenuItemRepack.Size = new Size(193, 24);
            this.toolStripMenuItemRepack.Text = "Repack Selected";
            this.toolStripMenuItemRepack.Click += ToolStripMenuItemRepackClick;
            // 
            // toolStripMenuItemRepackAll
            // 
            this.toolStripMenuItemRepackAll.Name = "toolStripMenuItemRepackAll";
            this.toolStripMenuItemRepackAll.Size = new Size(193, 24);
            this.toolStripMenuItemRepackAll.Text = "Repack All";
            this.toolStripMenuItemRepackAll.Click += ToolStripMenuItemRepackAllClick;
            // 
            // toolStripMenuItemChecksum
            // 
            this.toolStripMenuItemChecksum.Name = "toolStripMenuItemChecksum";
            this.toolStripMenuItemChecksum.Size = new Size(193, 24);
            this.toolStripMenuItemChecksum.Text = "Toggle checksum";
            this.toolStripMenuItemChecksum.Click += ToolStripMenuItemChecksumClick;
            // 
            // toolStripMenuItemSignature
            // 
            this.toolStripMenuItemSignature.Name = "toolStripMenuItemSignature";
            this.toolStripMenuItemSignature.Size = new Size(193, 24);
            this.toolStripMenuItemSignature.Text = "Toggle signature";
            this.toolStripMenuItemSignature.Click += ToolStripMenuItemSignatureClick;
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.BackColor = Color.WhiteSmoke;
            this.tabPageSettings.BorderStyle = BorderStyle.FixedSingle;
            this.tabPageSettings.Controls.Add(this.groupBoxSign);
            this.tabPageSettings.Controls.Add(this.buttonSettingsSave);
            this.tabPageSettings.Controls.Add(this.groupBoxRepack);
            this.tabPageSettings.Controls.Add(this.groupBoxExtract);
            this.tabPageSettings.Location = new Point(4, 25);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Size = new Size(978, 446);
            this.tabPageSettings.TabIndex = 2;
            this.tabPageSettings.Text = "Settings";
            // 
            // groupBoxSign
            // 
            this.groupBoxSign.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxSign.Controls.Add(this.buttonKeyFile);
            this.groupBoxSign.Controls.Add(this.textBoxKeyFile);
            this.groupBoxSign.Controls.Add(this.labelKeyFile);
            this.groupBoxSign.Controls.Add(this.comboBoxAlgorithm);
            this.groupBoxSign.Controls.Add(this.labelAlgorithm);
            this.groupBoxSign.Location = new Point(6, 235);
            this.groupBoxSign.Name = "groupBoxSign";
            this.groupBoxSign.Size = new Size(963, 78);
            this.groupBoxSign.TabIndex = 5;
            this.groupBoxSign.TabStop = false;
            this.groupBoxSign.Text = "Sign";
            // 
            // buttonKeyFile
            // 
            this.buttonKeyFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonKeyFile.Location = new Point(715, 45);
            this.buttonKeyFile.Name = "buttonKeyFile";
            this.buttonKeyFile.Size = new Size(28, 25);
            this.buttonKeyFile.TabIndex = 6;
            this.buttonKeyFile.Text = "...";
            this.buttonKeyFile.UseVisualStyleBackColor = true;
            this.buttonKeyFile.Click += ButtonKeyFileClick;
            // 
            // textBoxKeyFile
            // 
            this.textBoxKeyFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxKeyFile.Location = new Point(83, 46);
            this.textBoxKeyFile.Name = "textBoxKeyFile";
            this.textBoxKeyFile.ReadOnly = true;
            this.textBoxKeyFile.Size = new Size(626, 22);
            this.textBoxKeyFile.TabIndex = 5;
            this.textBoxKeyFile.TextChanged += TextBoxKeyFileTextChanged;
            // 
            // labelKeyFile
            // 
            this.labelKeyFile.AutoSize = true;
            this.labelKeyFile.Location = new Point(6, 49);
            this.labelKeyFile.Name = "labelKeyFile";
            this.labelKeyFile.Size = new Size(54, 17);
            this.labelKeyFile.TabIndex = 4;
            this.labelKeyFile.Text = "Keyfile:";
            // 
            // comboBoxAlgorithm
            // 
            this.comboBoxAlgorithm.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAlgorithm.FormattingEnabled = true;
            this.comboBoxAlgorithm.Location = new Point(83, 15);
            this.comboBoxAlgorithm.Name = "comboBoxAlgorithm";
            this.comboBoxAlgorithm.Size = new Size(178, 24);
            this.comboBoxAlgorithm.Sorted = true;
            this.comboBoxAlgorithm.TabIndex = 3;
            this.comboBoxAlgorithm.SelectedValueChanged += ComboBoxAlgorithmSelectedValueChanged;
            // 
            // labelAlgorithm
            // 
            this.labelAlgorithm.AutoSize = true;
            this.labelAlgorithm.Location = new Point(6, 18);
            this.labelAlgorithm.Name = "labelAlgorithm";
            this.labelAlgorithm.Size = new Size(71, 17);
            this.labelAlgorithm.TabIndex = 0;
            this.labelAlgorithm.Text = "Algorithm:";
            // 
            // buttonSettingsSave
            // 
            this.buttonSettingsSave.Location = new Point(6, 319);
            this.buttonSettingsSave.Name = "buttonSettingsSave";
            this.buttonSettingsSave.Size = new Size(99, 33);
            this.buttonSettingsSave.TabIndex = 4;
            this.buttonSettingsSave.Text = "Save";
            this.buttonSettingsSave.UseVisualStyleBackColor = true;
            this.buttonSettingsSave.Click += ButtonSettingsSaveClick;
            // 
            // groupBoxRepack
            // 
            this.groupBoxRepack.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxRepack.Controls.Add(this.checkBoxUpdateTimestamps);
            this.groupBoxRepack.Controls.Add(this.checkBoxRepackVerifyHeader);
            this.groupBoxRepack.Location = new Point(6, 150);
            this.groupBoxRepack.Name = "groupBoxRepack";
            this.groupBoxRepack.Size = new Size(963, 79);
            this.groupBoxRepack.TabIndex = 1;
            this.groupBoxRepack.TabStop = false;
            this.groupBoxRepack.Text = "Repack";
            // 
            // checkBoxUpdateTimestamps
            // 
            this.checkBoxUpdateTimestamps.AutoSize = true;
            this.checkBoxUpdateTimestamps.Location = new Point(9, 48);
            this.checkBoxUpdateTimestamps.Name = "checkBoxUpdateTimestamps";
            this.checkBoxUpdateTimestamps.Size = new Size(151, 21);
            this.checkBoxUpdateTimestamps.TabIndex = 2;
            this.checkBoxUpdateTimestamps.Text = "Update timestamps";
            this.checkBoxUpdateTimestamps.UseVisualStyleBackColor = true;
            this.checkBoxUpdateTimestamps.CheckedChanged += CheckBoxUpdateTimestampsCheckedChanged;
            // 
            // checkBoxRepackVerifyHeader
            // 
            this.checkBoxRepackVerifyHeader.AutoSize = true;
            this.checkBoxRepackVerifyHeader.Location = new Point(9, 21);
            this.checkBoxRepackVerifyHeader.Name = "checkBoxRepackVerifyHeader";
            this.checkBoxRepackVerifyHeader.Size = new Size(182, 21);
            this.checkBoxRepackVerifyHeader.TabIndex = 1;
            this.checkBoxRepackVerifyHeader.Text = "Verify header checksum";
            this.checkBoxRepackVerifyHeader.UseVisualStyleBackColor = true;
            this.checkBoxRepackVerifyHeader.CheckedChanged += CheckBoxRepackVerifyHeaderCheckedChanged;
            // 
            // groupBoxExtract
            // 
            this.groupBoxExtract.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxExtract.Controls.Add(this.checkBoxKeepTimestamps);
            this.groupBoxExtract.Controls.Add(this.labelCompressionLevel);
            this.groupBoxExtract.Controls.Add(this.comboBoxCompressionLevel);
            this.groupBoxExtract.Controls.Add(this.checkBoxExtractVerifyFile);
            this.groupBoxExtract.Controls.Add(this.checkBoxExtractVerifyHeader);
            this.groupBoxExtract.Location = new Point(6, 3);
            this.groupBoxExtract.Name = "groupBoxExtract";
            this.groupBoxExtract.Size = new Size(963, 141);
            this.groupBoxExtract.TabIndex = 0;
            this.groupBoxExtract.TabStop = false;
            this.groupBoxExtract.Text = "Extract";
            // 
            // checkBoxKeepTimestamps
            // 
            this.checkBoxKeepTimestamps.AutoSize = true;
            this.checkBoxKeepTimestamps.Location = new Point(9, 76);
            this.checkBoxKeepTimestamps.Name = "checkBoxKeepTimestamps";
            this.checkBoxKeepTimestamps.Size = new Size(181, 21);
            this.checkBoxKeepTimestamps.TabIndex = 4;
            this.checkBoxKeepTimestamps.Text = "Keep original timestamp";
            this.checkBoxKeepTimestamps.UseVisualStyleBackColor = true;
            this.checkBoxKeepTimestamps.CheckedChanged += CheckBoxKeepTimestampsCheckedChanged;
            // 
            // labelCompressionLevel
            // 
            this.labelCompressionLevel.AutoSize = true;
            this.labelCompressionLevel.Location = new Point(6, 106);
            this.labelCompressionLevel.Name = "labelCompressionLevel";
            this.labelCompressionLevel.Size = new Size(149, 17);
            this.labelCompressionLevel.TabIndex = 3;
            this.labelCompressionLevel.Text = "Zip compression level:";
            // 
            // comboBoxCompressionLevel
            // 
            this.comboBoxCompressionLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCompressionLevel.FormattingEnabled = true;
            this.comboBoxCompressionLevel.Location = new Point(161, 103);
            this.comboBoxCompressionLevel.Name = "comboBoxCompressionLevel";
            this.comboBoxCompressionLevel.Size = new Size(42, 24);
            this.comboBoxCompressionLevel.TabIndex = 2;
            this.comboBoxCompressionLevel.SelectedValueChanged += ComboBoxCompressionLevelSelectedValueChanged;
            // 
            // checkBoxExtractVerifyFile
            // 
            this.checkBoxExtractVerifyFile.AutoSize = true;
            this.checkBoxExtractVerifyFile.Location = new Point(9, 49);
            this.checkBoxExtractVerifyFile.Name = "checkBoxExtractVerifyFile";
            this.checkBoxExtractVerifyFile.Size = new Size(155, 21);
            this.checkBoxExtractVerifyFile.TabIndex = 1;
            this.checkBoxExtractVerifyFile.Text = "Verify file checksum";
            this.checkBoxExtractVerifyFile.UseVisualStyleBackColor = true;
            this.checkBoxExtractVerifyFile.CheckedChanged += CheckBoxExtractVerifyFileCheckedChanged;
            // 
            // checkBoxExtractVerifyHeader
            // 
            this.checkBoxExtractVerifyHeader.AutoSize = true;
            this.checkBoxExtractVerifyHeader.Location = new Point(9, 22);
            this.checkBoxExtractVerifyHeader.Name = "checkBoxExtractVerifyHeader";
            this.checkBoxExtractVerifyHeader.Size = new Size(182, 21);
            this.checkBoxExtractVerifyHeader.TabIndex = 0;
            this.checkBoxExtractVerifyHeader.Text = "Verify header checksum";
            this.checkBoxExtractVerifyHeader.UseVisualStyleBackColor = true;
            this.checkBoxExtractVerifyHeader.CheckedChanged += CheckBoxExtractVerifyHeaderCheckedChanged;
            // 
            // labelDevice
            // 
            this.labelDevice.AutoSize = true;
            this.labelDevice.Location = new Point(470, 30);
            this.labelDevice.Name = "labelDevice";
            this.labelDevice.Size = new Size(55, 17);
            this.labelDevice.TabIndex = 1;
            this.labelDevice.Text = "Device:";
            // 
            // comboBoxProfile
            // 
            this.comboBoxProfile.BackColor = Color.White;
            this.comboBoxProfile.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxProfile.FormattingEnabled = true;
            this.comboBoxProfile.Location = new Point(7, 21);
            this.comboBoxProfile.Name = "comboBoxProfile";
            this.comboBoxProfile.Size = new Size(598, 24);
            this.comboBoxProfile.TabIndex = 3;
            this.comboBoxProfile.SelectedValueChanged += ComboBoxProfileSelectedValueChanged;
            // 
            // groupBoxProfile
            // 
            this.groupBoxProfile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxProfile.Controls.Add(this.comboBoxProfile);
            this.groupBoxProfile.Location = new Point(5, -1);
            this.groupBoxProfile.Name = "groupBoxProfile";
            this.groupBoxProfile.Size = new Size(983, 56);
            this.groupBoxProfile.TabIndex = 7;
            this.groupBoxProfile.TabStop = false;
            this.groupBoxProfile.Text = "Profile";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(995, 564);
            this.Controls.Add(this.groupBoxProfile);
            this.Controls.Add(this.labelDevice);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.tabControl);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Huawei Update Extractor (drarivo) - ";
            this.FormClosing += MainFormFormClosing;
            this.Load += MainFormLoad;
            this.contextMenuStripExtract.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPageExtract.ResumeLayout(false);
            this.groupBoxUpdateFile.ResumeLayout(false);
            this.groupBoxUpdateFile.PerformLayout();
            this.tabPageRepack.ResumeLayout(false);
            this.groupBoxPath.ResumeLayout(false);
            this.groupBoxPath.PerformLayout();
            this.contextMenuStripRepack.ResumeLayout(false);
            this.tabPageSettings.ResumeLayout(false);
            this.groupBoxSign.ResumeLayout(false);
            this.groupBoxSign.PerformLayout();
            this.groupBoxRepack.ResumeLayout(false);
            this.groupBoxRepack.PerformLayout();
            this.groupBoxExtract.ResumeLayout(false);
            this.groupBoxExtract.PerformLayout();
            this.groupBoxProfile.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
