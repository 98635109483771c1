/*
 * Shows files as rows in an ObjectListView, where each row object is a FileListViewItemExt whose
 * Name, Size, ExtName, LastWriteTime and ImageIndex properties feed four columns built when the
 * control is created. Paths come in through AddFile, which wraps each one in a FileInfoAdapter and
 * adds the row object it yields. Files, SelectFile and SelectFiles read each row's Tag back as a
 * FileListViewItemExt to return paths. RemoveFile and RemoveFiles find rows by exact path match,
 * and RemoveFiles relies on the list from Files lining up index for index with Items. SetCutState
 * sets the cut flag on every row and redraws it.
 */
using System.Drawing;
using BrightIdeasSoftware;

using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CalraZo.WinFormUI.Controls
{
    public class FileListViewExt : ObjectListView
    {
        #region - Field -

        /// <summary>
        /// The four columns are created in OnControlCreated, and the same instances go into both
        /// AllColumns and Columns.
        /// </summary>
        OLVColumn columnName;
        OLVColumn columnSize;
        OLVColumn columnType;
        OLVColumn columnTime;

        #endregion

        #region - Constructor -

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileListViewExt()
        {
        }

        #endregion

        #region - Method -

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddFile(string fileName)
        {
            var info = new FileInfoAdapter(fileName);
            // The adapter turns the path into the row object, and the grid then reads that
            // object's properties through the columns' AspectName bindings.
            var item = info.AsFileListViewItem();

            AddObject(item);
        }

        public List<string> Files
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var files = new List<string>();
                // Rows are read in display order, so entry i of the result is row i of Items;
                // GetRemainItems depends on this. Each row's Tag is expected to be a
                // FileListViewItemExt, since FileName is read from it without a null check.
                foreach (var item in Items.Cast<ListViewItem>())
                {
                    var file = item.Tag as FileListViewItemExt;
                    files.Add(file.FileName);
                }
                return files;
            }
        }

        public string SelectFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only the first entry of SelectedIndices is used, and null means nothing is
                // selected.
                if (SelectedIndices.Count > 0)
                {
                    var item = this.Items[SelectedIndices[0]].Tag as FileListViewItemExt;

                    return item.FileName;
                }
                return null;
            }
        }

        public string[] SelectFiles
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The array is sized to the selection, so it is empty when nothing is selected,
                // and it keeps the order of SelectedIndices.
                var files = new string[SelectedIndices.Count];
                for (int i = 0; i < SelectedIndices.Count; i++)
                {
                    var item = this.Items[SelectedIndices[i]].Tag as FileListViewItemExt;

                    files[i] = item.FileName;
                }
                return files;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveFile(string file)
        {
            // Matching uses exact, case-sensitive string equality, and only the first matching row
            // is removed. Returning right after RemoveObject stops the loop before it carries on
            // over the changed Items. A path that is not in the list leaves the list as it was.
            foreach (var item in Items.Cast<OLVListItem>())
            {
                if ((item.Tag as FileListViewItemExt)?.FileName == file)
                {
                    RemoveObject(item.RowObject);

                    return;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NavigationItem(string[] files, bool keepOld = true)
        {
            // With keepOld false, all rows are cleared before the new objects are added.
            if (!keepOld)
            {
                ClearObjects();
            }

            AddObject(files);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveFiles(string[] files)
        {
            // Both early returns skip the scan when there is nothing to match or nothing to remove
            // from.
            if (files.Length == 0) return;

            if (this.Items.Count == 0) return;
            var items = this.GetRemainItems(files);
            this.RemoveObjects(items);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCutState(bool state)
        {
            // Files.Count equals Items.Count, so every row is visited. RefreshItem redraws each
            // row after its IsCut flag is set.
            for (int index = 0; index < Files.Count; index++)
            {
                var item = Items[index];
                var file = item.Tag as FileListViewItemExt;
                file.IsCut = state;
                this.RefreshItem((OLVListItem)item);
            }
        }

        /// <summary>
        /// Collects the rows whose names are in files, for RemoveFiles to remove.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private FileListViewItemExt[] GetRemainItems(string[] files)
        {
            var listed = Files;
            var remainItems = new List<FileListViewItemExt>();
            if (files.Length > 0)
            {
                // Index i of listed is row i of Items, because Files builds its list from Items in
                // order. Every row whose path is in files is taken, so duplicate paths in the list
                // are all removed. Example: with listed a, b, c and files c, a, rows 0 and 2 are
                // picked.
                for (int i = 0; i < listed.Count; i++)
                {
                    var file = listed[i];
                    if (files.Contains(file))
                    {
                        var r = (OLVListItem)this.Items[i];

                        // The row's RowObject is collected because RemoveObjects works on model
                        // objects rather than on list items.
                        remainItems.Add(r.RowObject as FileListViewItemExt);
                    }
                }
            }
            return remainItems.ToArray();
        }

        #endregion

        #region - On Event -

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnControlCreated()
        {
            base.OnControlCreated();

            this.SetBaseExtSetting();

            // Each AspectName names a FileListViewItemExt property, which ObjectListView reads for
            // the cell value; nameof keeps the bindings in step if a property is renamed. The name
            // column also takes its icon index from ImageIndex.
            columnName = new OLVColumn
            {
                Width = 150,
                Text = "文件名",
                AspectName = nameof(FileListViewItemExt.Name),
                ImageAspectName = nameof(FileListViewItemExt.ImageIndex)
            };
            columnSize = new OLVColumn()
            {
                Text = "大小",
                Width = 80,
                AspectName = nameof(FileListViewItemExt.Size),
                TextAlign = HorizontalAlignment.Right,
                AspectToStringConverter = o =>
                {
                    // A null aspect falls into this branch and is returned as null.
                    if (o is not string s)
                    {
                        return (string)o;
                    }

                    // Text that already carries KB is shown unchanged.
                    if (s.Contains("KB"))
                    {
                        return s;
                    }

                    // A plain number is taken as bytes and shown as whole kilobytes: "3072"
                    // becomes 3 and then "3 KB". Text that does not parse shows "<ERR>".
                    if (double.TryParse(s, out double size))
                    {
                        size /= 1024.0;

                        return string.Format("{0} KB", size.ToString("n0"));
                    }
                    return "<ERR>";
                }
            };
            columnType = new OLVColumn()
            {
                Text = "类型",
                Width = 120,
                AspectName = nameof(FileListViewItemExt.ExtName)
            };
            columnTime = new OLVColumn()
            {
                Text = "修改日期",
                Width = 80,
                AspectName = nameof(FileListViewItemExt.LastWriteTime),
                TextAlign = HorizontalAlignment.Right
            };

            // AllColumns is the full set of columns ObjectListView knows, and Columns is the set
            // now shown, so adding to both makes all four columns known and visible.
            this.AllColumns.AddRange(new[] { columnName, columnSize, columnType, columnTime, });
            this.Columns.AddRange(new[] { columnName, columnSize, columnType, columnTime, });
        }

        #endregion
    }

    /// <summary>
    /// Row model for the list: the display values are held as already formatted strings. ImageIndex
    /// is null when no icon index was given, and IsCut and NonExist are plain flags.
    /// </summary>
    public class FileListViewItemExt
    {
        #region - Field -

        private string fileName;
        private string name;
        private string size;
        private string extName;
        private int? imageIndex;
        private string lastWriteTime;
        private bool isCut;
        private bool nonExist;

        #endregion

        #region - Constructor -

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileListViewItemExt(string fileName)
        {
            FileName = fileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileListViewItemExt(string fileName, int imageIndex) : this(fileName)
        {
            ImageIndex = imageIndex;
        }

        #endregion

        #region - Property -

        public string FileName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => fileName;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => fileName = value;
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => name;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => name = value;
        }

        public string Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => size;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => size = value;
        }

        public string ExtName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => extName;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => extName = value;
        }

        public int? ImageIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => imageIndex;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => imageIndex = value;
        }

        public string LastWriteTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => lastWriteTime;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => lastWriteTime = value;
        }

        public bool IsCut
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => isCut;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => isCut = value;
        }

        public bool NonExist
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => nonExist;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => nonExist = value;
        }

        #endregion

        #region - Method -

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string FormatFileSize(long fsize)
        {
            // Each threshold is a strict greater-than, so a value exactly at a unit boundary drops
            // to the smaller unit: 1024 gives "1024" with the byte suffix, 1536 gives "1.50KB" and
            // 3221225472 gives "3.00GB". A negative size gives an empty string.
            if (fsize > 1024 * 1024 * 1024)
            {
                float f_fsize = (float)fsize / 1024 / 1024 / 1024;
                return string.Concat(f_fsize.ToString("n2"), "GB");
            }
            if (fsize > 1024 * 1024)
            {
                float f_fsize = (float)fsize / 1024 / 1024;
                return string.Concat(f_fsize.ToString("n2"), "MB");
            }
            if (fsize > 1024)
            {
                float f_fsize = (float)fsize / 1024;
                return string.Concat(f_fsize.ToString("n2"), "KB");
            }
            return fsize < 0 ? "" : string.Concat(fsize.ToString(), "字节");
        }

        #endregion
    }
}
