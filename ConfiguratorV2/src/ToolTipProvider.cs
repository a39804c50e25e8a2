/*
 * Shows help text for controls, menu items, tool-strip items, grid column headers and tab pages
 * once the pointer has rested on one for three seconds. The texts live in an XML file as a
 * dictionary keyed by object name and parent name. InitializeProvider must set a mode and a file
 * before SubscribeToEvents, whose first call loads the file and creates the timer and which then
 * walks the control tree attaching enter and leave handlers. Each enter handler records the object
 * in CurrentObject and restarts the timer, while leaving, hiding or disposing stops it and hides
 * any open tip. When the timer fires, Create mode opens a small editor and saves the whole
 * dictionary, and Read mode shows the stored text beside the pointer.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraTab;
using System.Runtime.InteropServices;

namespace ConfiguratorV2
{
    class ToolTipProvider
    {
        /// <summary>
        /// While NotSet, SubscribeToEvents throws, so InitializeProvider has to run first.
        /// </summary>
        static ProviderMode CurrentMode = ProviderMode.NotSet;
        static string FileName = String.Empty;
        static ToolTip CurrentToolTip = null;
        static Timer TipTimer = null;
        /// <summary>
        /// The control, menu item, tool-strip item, grid column or tab page the pointer last
        /// entered; GetControlKey turns it into a dictionary key when the timer fires.
        /// </summary>
        static object CurrentObject = null;
        /// <summary>
        /// The control the current tip is shown on, used by StopTipTimer to hide it;
        /// PrevParentControl keeps the previous one so DisplayToolTip can hide that tip before
        /// disposing its ToolTip.
        /// </summary>
        static Control ParentControl = null;
        static Control PrevParentControl = null;
        /// <summary>
        /// Replaced as a whole by LoadToolTips, and stays empty if the file can't be read.
        /// </summary>
        static SerializableDictionary<string, string> ToolTips = new SerializableDictionary<string, string>();

        // The innermost control of the topmost open form under the point (user32 is not there under Mono).
        // Over no form of the program it gives a handle of no control, as Windows gives another window's.
        static IntPtr WindowFromPoint(Point pnt)
        {
            // A later visible form in OpenForms that also contains the point replaces an earlier
            // one; the loop then descends through GetChildAtPoint until no child lies under the
            // point.
            Control c = null;
            foreach (Form f in Application.OpenForms)
                if (f.Visible && f.Bounds.Contains(pnt)) c = f;
            for (Control child = c; child != null; child = c.GetChildAtPoint(c.PointToClient(pnt)))
                c = child;
            return c == null ? new IntPtr(-1) : c.Handle;
        }

        /// <summary>
        /// Only stores the values; the file is not read until the first SubscribeToEvents call.
        /// </summary>
        public static void InitializeProvider(string fileName, ProviderMode mode)
        {
            FileName = fileName;
            CurrentMode = mode;
        }

        /// <summary>
        /// StreamWriter replaces the file, so the whole dictionary is rewritten after each edit; a
        /// failure is shown in a message box and not thrown, and the in-memory edit remains.
        /// </summary>
        static void SaveToolTips()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SerializableDictionary<string, string>));
                using (TextWriter TxtWriter = new StreamWriter(FileName))
                {
                    serializer.Serialize(TxtWriter, ToolTips);
                }
            }
            catch (Exception error) { MessageBox.Show(error.Message); }
        }

        /// <summary>
        /// On failure, for example a missing file, the error is shown and the earlier dictionary
        /// stays in use.
        /// </summary>
        static void LoadToolTips()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SerializableDictionary<string, string>));
                using (TextReader reader = new StreamReader(FileName))
                {
                    ToolTips = (SerializableDictionary<string, string>)serializer.Deserialize(reader);
                }
            }
            catch (Exception error) { MessageBox.Show(error.Message); }
        }

        /// <summary>
        /// The editor opens prefilled with the stored text, or empty for a key not yet in the
        /// dictionary.
        /// </summary>
        static void CreateToolTip(string key)
        {
            string Value = string.Empty;
            if (ToolTips.ContainsKey(key))
            {
                Value = ToolTips[key];
            }

            DialogResult res = ToolTipProvider.ToolTipCreator.Show(key, Value);

            // Escape or the close box returns Cancel, which leaves the dictionary and file
            // untouched.
            if (res != DialogResult.OK)
                return;

            // Removing first keeps Add from throwing on an existing key. An empty text is stored
            // as well, and Read mode then shows nothing for that key.
            ToolTips.Remove(ToolTipProvider.ToolTipCreator.Key);
            ToolTips.Add(ToolTipProvider.ToolTipCreator.Key, ToolTipProvider.ToolTipCreator.Value);

            SaveToolTips();
        }

        static void DisplayToolTip(string key)
        {
            string Value = string.Empty;
            if (ToolTips.ContainsKey(key))
            {
                Value = ToolTips[key];
            }
            if (Value.Length == 0)
                return;

            IntPtr hwnd = WindowFromPoint(System.Windows.Forms.Control.MousePosition);
            // For a pointer over no form the handle is -1, FromHandle finds no control, and no tip
            // is shown.
            if (hwnd != System.IntPtr.Zero)
            {
                ParentControl = Control.FromHandle(hwnd);
                if (ParentControl == null)
                {
                    return;
                }
            }

            // The check is on the exact type, so a grid's tip is placed on its parent but a class
            // derived from DataGridView is not matched.
            if (ParentControl.GetType() == typeof(DataGridView))
            {
                DataGridView dg = (DataGridView)ParentControl;
                ParentControl = dg.Parent;
            }

            // The pointer in the control's client coordinates, moved 20 pixels right and down so
            // the tip is not under the cursor.
            Point pnt = ParentControl.PointToClient(Cursor.Position);
            pnt.X += 20;
            pnt.Y += 20;

            // The old tip is hidden on the control it was shown on, skipping a disposed one, and
            // its ToolTip is disposed before a new one is made, so one tip is open at a time.
            if (CurrentToolTip != null && PrevParentControl != null)
                if (!PrevParentControl.IsDisposed)
                {
                    CurrentToolTip.Hide(PrevParentControl);
                }

            if (CurrentToolTip != null) CurrentToolTip.Dispose();

            CurrentToolTip = new ToolTip();
            CurrentToolTip.ShowAlways = false;
            CurrentToolTip.Show(Value, ParentControl, pnt);

            PrevParentControl = ParentControl;
        }

        #region ToolTipCreator

        /// <summary>
        /// Modal editor whose static Key and Value carry the result back to CreateToolTip after
        /// Show returns; ThisForm lets the static event handlers reach the open form.
        /// </summary>
        class ToolTipCreator
        {
            public static string Key = "";
            public static string Value = "";
            private static Form ThisForm = null;
            public static DialogResult Show(string key, string value)
            {
                Key = key;
                Value = value;

                Form frm = new Form();
                ThisForm = frm;
                frm.Height = 200;
                frm.Width = 300;
                frm.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                frm.MaximizeBox = false;
                frm.MinimizeBox = false;
                frm.Text = "ToolTipCreator";
                frm.StartPosition = FormStartPosition.Manual;
                Point pnt = Cursor.Position;
                pnt.X += 20;
                pnt.Y += 20;
                frm.Location = pnt;
                // KeyPreview lets the form see Escape even while the text box has focus.
                frm.KeyPreview = true;
                frm.KeyDown += new KeyEventHandler(frm_KeyDown);

                TextBox txtbx = new TextBox();
                txtbx.Multiline = true;
                txtbx.ScrollBars = ScrollBars.Both;
                txtbx.WordWrap = false;
                txtbx.Dock = DockStyle.Fill;
                txtbx.TabIndex = 0;

                // A multiline TextBox breaks lines only on CRLF, so bare LF line endings from the
                // file are converted for editing; a tip saved in this session keeps its CRLF.
                value = value.Replace("\r\n", "\n").Replace("\n", "\r\n");
                // Existing CRLF is not doubled: "a\r\nb" becomes "a\nb" and then "a\r\nb" again,
                // while "a\nb" becomes "a\r\nb".
                txtbx.Text = value;
                // Added before the button: docking lays out later-added controls first, so the
                // filled text box takes the space left above the bottom-docked button.
                frm.Controls.Add(txtbx);

                Button b = new Button();
                b.Text = "Save";
                b.Height = 50;
                b.Dock = DockStyle.Bottom;
                b.TabIndex = 1;
                b.Click += new EventHandler(b_Click);
                frm.Controls.Add(b);

                // Blocks until Save sets OK or the form is closed another way, which returns
                // Cancel.
                DialogResult result = frm.ShowDialog();

                // Read even on Cancel, but CreateToolTip uses it only after OK.
                Value = txtbx.Text;
                frm.Dispose();

                return result;

            }

            static void frm_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    ThisForm.Close();
                }
            }

            static void b_Click(object sender, EventArgs e)
            {
                ThisForm.DialogResult = DialogResult.OK;
                ThisForm.Close();
            }
        }

        #endregion

        /// <summary>
        /// Recurses through drop-down items, but only those of exactly ToolStripMenuItem type, so
        /// separators and derived item types are skipped; clearing ToolTipText keeps the built-in
        /// tip from appearing as well.
        /// </summary>
        static void SubscribeMenueItem(ToolStripMenuItem menueItem)
        {
            menueItem.MouseEnter += new EventHandler(MouseEnter);
            menueItem.MouseLeave += new EventHandler(MouseLeave);
            menueItem.ToolTipText = string.Empty;

            foreach (ToolStripItem item in menueItem.DropDownItems)
            {
                if (item.GetType() != typeof(ToolStripMenuItem)) continue;
                SubscribeMenueItem((ToolStripMenuItem)item);
            }
        }

        /// <summary>
        /// Top-level items are matched with "is", so derived menu item types are included here,
        /// unlike in the nested check.
        /// </summary>
        static void SubscribeMenuStrip(MenuStrip strip)
        {
            strip.ShowItemToolTips = false;

            foreach (ToolStripItem mnitem in strip.Items)
            {
                if (!(mnitem is ToolStripMenuItem)) continue;
                SubscribeMenueItem((ToolStripMenuItem)mnitem);
            }
        }

        /// <summary>
        /// Each item of the strip gets handlers, but drop-down items below them are not walked.
        /// </summary>
        static void SubscribeToolStrip(ToolStrip ts)
        {
            ts.ShowItemToolTips = false;
            foreach (ToolStripItem it in ts.Items)
            {
                it.MouseEnter += new EventHandler(MouseEnter);
                it.MouseLeave += new EventHandler(MouseLeave);
                it.ToolTipText = "";
            }
        }

        /// <summary>
        /// Each call attaches handlers again to every control it walks, including nested ones.
        /// </summary>
        public static void SubscribeToEvents(Control.ControlCollection controls)
        {
            if (CurrentMode == ProviderMode.NotSet)
            {
                throw new Exception("Mode must be set before calling SubscribeToEvents method");
            }
            if (FileName.Length == 0)
            {
                throw new Exception("FileName must be set before calling SubscribeToEvents method");
            }
            // A null TipTimer marks the first call, so loading and timer creation happen once for
            // all later calls.
            if (TipTimer == null)
            {
                LoadToolTips();
                TipTimer = new Timer();
                TipTimer.Interval = 3000;
                TipTimer.Tick += new EventHandler(TipTimer_Tick);
            }

            foreach (Control c in controls)
            {
                // MenuStrip is tested before ToolStrip because a MenuStrip is also a ToolStrip;
                // both get handlers per item rather than as a control.
                if (c is MenuStrip)
                {
                    SubscribeMenuStrip((MenuStrip)c);
                    continue;
                }

                if (c is ToolStrip)
                {
                    SubscribeToolStrip((ToolStrip)c);
                    continue;
                }

                // A SpinEdit's inner controls are not walked, so the editor as a whole gets the
                // handlers.
                bool IsDevExpSpinEdit = false;
                if (c is DevExpress.XtraEditors.SpinEdit)
                {
                    IsDevExpSpinEdit = true;
                }
                if (!IsDevExpSpinEdit)
                {
                    SubscribeToEvents(c.Controls);
                }

                // After their children are walked, containers of exactly these types get no
                // handlers of their own.
                if (c.GetType() == typeof(Panel)) continue;
                if (c.GetType() == typeof(ToolStrip)) continue;
                if (c.GetType() == typeof(MenuStrip)) continue;
                if (c.GetType() == typeof(TabControl)) continue;
                if (c.GetType() == typeof(SplitterPanel)) continue;
                if (c.GetType() == typeof(TreeView)) continue;
                if (c.GetType() == typeof(XtraTabPage)) continue;

                // Tab controls report the page under the pointer through hot tracking, with each
                // page's built-in tooltip cleared.
                if (c.GetType() == typeof(XtraTabControl))
                {
                    XtraTabControl xtc = (XtraTabControl)c;
                    xtc.HotTrackedPageChanged += new TabPageChangedEventHandler(ToolTipProvider_HotTrackedPageChanged);
                    foreach (XtraTabPage xtp in xtc.TabPages)
                    {
                        xtp.Tooltip = string.Empty;
                    }
                }
                else if (c.GetType() == typeof(DataGridView))
                {
                    // Grid tips start only from column headers through CellMouseEnter, with the
                    // built-in cell and column tips switched off.
                    DataGridView dg = (DataGridView)c;
                    dg.ShowCellToolTips = false;
                    dg.CellMouseEnter += new DataGridViewCellEventHandler(ToolTipProvider_CellMouseEnter);

                    foreach (DataGridViewColumn col in dg.Columns)
                    {
                        col.ToolTipText = string.Empty;
                    }
                }
                else
                {
                    c.MouseEnter += new EventHandler(MouseEnter);
                }

                // VisibleChanged fires on showing too, but ControlGone acts only when the sender
                // is the current object.
                c.MouseLeave += new EventHandler(MouseLeave);
                c.VisibleChanged += new EventHandler(ControlGone);
                c.Disposed += new EventHandler(ControlGone);
            }
        }

        static void ToolTipProvider_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            TipTimer.Stop();
            // Only a column header cell (row -1, column 0 or more) starts the wait; the row header
            // column (-1) and data cells just stop it and hide the tip.
            if ((e.ColumnIndex > -1) && (e.RowIndex == -1))
            {
                DataGridView dg = (DataGridView)sender;
                CurrentObject = dg.Columns[e.ColumnIndex];
                RestartTipTimer();
            }

            if (CurrentToolTip != null && ParentControl != null)
                if (!ParentControl.IsDisposed)
                {
                    CurrentToolTip.Hide(ParentControl);
                }
        }

        /// <summary>
        /// Runs on every leave and before every restart, so an open tip is hidden as soon as the
        /// pointer moves on.
        /// </summary>
        static void StopTipTimer()
        {
            TipTimer.Stop();

            if (CurrentToolTip != null && ParentControl != null)
                if (!ParentControl.IsDisposed)
                {
                    CurrentToolTip.Hide(ParentControl);
                }
        }

        static void RestartTipTimer()
        {
            StopTipTimer();
            TipTimer.Start();
        }

        static void ToolTipProvider_HotTrackedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            StopTipTimer();

            // Page is null when the pointer leaves the tab headers, which ends the wait.
            if (e.Page != null)
            {
                CurrentObject = e.Page;
                RestartTipTimer();
            }
        }

        /// <summary>
        /// Builds "name|parent name", so a column "colPrice" in grid "gridItems" gives
        /// "colPrice|gridItems". The checks run in order and a later match overwrites: a
        /// ToolStripMenuItem also matches ToolStripItem with the same result. Any other object
        /// gives an empty key, and objects with equal names and parent names share one text.
        /// </summary>
        static string GetControlKey()
        {
            string key = string.Empty;
            if (CurrentObject is DataGridViewColumn)
            {
                key = ((DataGridViewColumn)CurrentObject).Name;
                key += "|" + ((DataGridViewColumn)CurrentObject).DataGridView.Name;
            }
            if (CurrentObject is ToolStripMenuItem)
            {
                key = ((ToolStripMenuItem)CurrentObject).Name;
                // GetCurrentParent gives the strip now holding the item, so a drop-down item is
                // keyed by its drop-down's name.
                key += "|" + ((ToolStripMenuItem)CurrentObject).GetCurrentParent().Name;
            }
            if (CurrentObject is ToolStripItem)
            {
                key = ((ToolStripItem)CurrentObject).Name;
                key += "|" + ((ToolStripItem)CurrentObject).GetCurrentParent().Name;
            }
            if (CurrentObject is Control)
            {
                key = ((Control)CurrentObject).Name;
                key += "|" + ((Control)CurrentObject).Parent.Name;
            }

            return key;
        }

        static void TipTimer_Tick(object sender, EventArgs e)
        {
            string key = GetControlKey();
            // Stopping makes each rest fire once, and in Create mode it keeps the timer from
            // ticking again while the modal editor is open.
            TipTimer.Stop();

            if (CurrentMode == ProviderMode.Create)
            {
                CreateToolTip(key);
            }
            else if (CurrentMode == ProviderMode.Read)
            {
                DisplayToolTip(key);
            }

        }

        /// <summary>
        /// Each entry replaces the current object and restarts the full three-second wait.
        /// </summary>
        public static void MouseEnter(object sender, EventArgs e)
        {
            CurrentObject = sender;
            RestartTipTimer();
        }

        public static void MouseLeave(object sender, EventArgs e)
        {
            StopTipTimer();
        }

        // Under Mono a control hidden or disposed under the pointer gets no MouseLeave, so its
        // wait ends here.
        static void ControlGone(object sender, EventArgs e)
        {
            // VisibleChanged or Disposed from any other control is ignored.
            if (sender == CurrentObject) StopTipTimer();
        }
    }
}
