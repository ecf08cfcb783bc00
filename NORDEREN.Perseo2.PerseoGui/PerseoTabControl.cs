using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace NORDEREN.Perseo2.PerseoGui
{
    public delegate bool PreRemoveTab(int index);
    public delegate void PosRemoveTab(int index);
    public delegate void AddTab();

    [ToolboxBitmap(typeof(PerseoTabControl))]
    public class PerseoTabControl : TabControl
    {
        /// <summary>
        /// Called by CloseTab() right before removing the tab from the TabPages collection.
        /// Returning false cancels the closing of the tab.
        /// </summary>
        public PreRemoveTab PreRemoveTabPage;

        /// <summary>
        /// Called by CloseTab() right after removing the tab from the TabPages collection.
        /// </summary>
        public PosRemoveTab PosRemoveTabPage;

        /// <summary>
        /// Invoked when the [+] tab is clicked.
        /// </summary>
        public AddTab AddTabPage;
        private System.ComponentModel.Container components = null;

        private static int currentDPI = (int)Registry.GetValue(
             @"HKEY_CURRENT_USER\Control Panel\Desktop\WindowMetrics", "AppliedDPI", 96);
        /// <summary>
        /// This is the ratio to 96 DPI. For example, 144 DPI gives 1.5.
        /// </summary>
        private static float scale = currentDPI / 96.0f;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(
             IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
        public PerseoTabControl()
            : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // OnDragOver is only raised when AllowDrop is true.
            this.AllowDrop = true;

            //Falta de assinaturas
            PreRemoveTabPage = null;
            PosRemoveTabPage = null;
            AddTabPage = null;

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion
        protected override void OnDragOver(System.Windows.Forms.DragEventArgs e)
        {
            base.OnDragOver(e);
            Point tabPos = new Point(e.X, e.Y);
            tabPos = this.PointToClient(tabPos);

            // Any data other than a PerseoTabPage is refused.
            if (e.Data.GetDataPresent(typeof(PerseoTabPage)))
            {
                PerseoTabPage dragTab = (PerseoTabPage)e.Data.GetData(typeof(PerseoTabPage));
                // A page of another tab control has no place here to swap from, so it has no target.
                TabPage targetTab = FindIndex(dragTab) < 0 ? null : GetTabPageByTab(tabPos, dragTab);

                if (targetTab != null)
                {
                    e.Effect = DragDropEffects.Move;
                    int dragIndex = FindIndex(dragTab);
                    int targetIndex = FindIndex(targetTab);

                    if (dragIndex != targetIndex)
                    {
                        this.SuspendLayout();
                        // The dragged tab takes the target's index and the target takes the
                        // dragged tab's old index. The two tabs swap, and the other tabs keep
                        // their places.
                        // Removed and inserted, as Mono's indexer setter loses a page.
                        this.TabPages.Remove(dragTab);
                        this.TabPages.Insert(targetIndex, dragTab);
                        this.TabPages.Remove(targetTab);
                        this.TabPages.Insert(dragIndex, targetTab);
                        this.SelectedTab = dragTab;
                        this.ResumeLayout();
                    }
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Point point = e.Location;
            TabPage tp = GetTabPageByTab(point);

            // A click outside every tab is ignored and does not reach the base handler.
            if (tp == null) return;
            // dragging of tab page starts only if "X" button isn't clicked
            if (tp.Name != "+")
            {
                // Every tab's close box is tested, not only the box of the tab under the point.
                for (int i = 0; i < TabCount; i++)
                {
                    Rectangle r = GetTabRect(i);
                    // The close box sits 9 px right and 5 px down from the tab's corner and is 10
                    // px wide at 96 DPI. At scale 1.5 it is 15 px wide.
                    r.Offset(9, 5);
                    r.Width = (int)(10 * scale);
                    r.Height = tp.Height;
                    if (r.Contains(point))
                    { //make sure the close button is clicked
                        CloseTab(i);
                        return;
                    }
                }
                // DoDragDrop blocks until the drag ends, so base.OnMouseDown runs afterwards.
                DoDragDrop(tp, DragDropEffects.Move);
            }
            else //Add tabpage
                SendAddTab();
            base.OnMouseDown(e);
        }

        TabPage GetTabPageByTab(Point pt)
        {
            TabPage tp = null;

            for (int i = 0; i < TabPages.Count; i++)
            {
                if (GetTabRect(i).Contains(pt))
                {
                    tp = TabPages[i];
                    break;
                }
            }
            return tp;
        }

        int FindIndex(TabPage page)
        {
            for (int i = 0; i < TabPages.Count; i++)
            {
                if (TabPages[i] == page)
                    return i;
            }
            return -1;
        }

        TabPage GetTabPageByTab(Point pt, TabPage dragTab)
        {
            TabPage tp = null;

            // Each tab's hit area is trimmed to the dragged tab's width. This stops a narrow tab
            // swapped with a wide one from landing under the cursor again and swapping back. For
            // example, with a 60 px dragged tab and a 100 px tab to its right, only that tab's
            // rightmost 60 px count.
            Rectangle dragTabRect = GetTabRect(FindIndex(dragTab));
            for (int i = 0; i < TabPages.Count; i++)
            {
                Rectangle r = GetTabRect(i);
                if (dragTabRect.Width < r.Width)
                {
                    if (dragTabRect.X < r.X)
                    {
                        r.X += r.Width - dragTabRect.Width;
                        r.Width = dragTabRect.Width;
                    }
                    else
                    {
                        r.Width -= r.Width - dragTabRect.Width;
                    }
                }
                if (r.Contains(pt))
                {
                    tp = TabPages[i];
                    break;
                }
            }
            return tp;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Sent in OnHandleCreated because SendMessage needs a window handle, and a recreated
            // handle gets the message again.
            // user32 is Windows' own: elsewhere (Mono) the tabs keep their default minimum width.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SendMessage(this.Handle, 0x1331, IntPtr.Zero, new IntPtr(0));
        }

        private void CloseTab(int i)
        {
            // A false result from the handler keeps the tab. The same pre-removal index goes to
            // both handlers, so after removal that index may hold the next tab.
            if (PreRemoveTabPage != null)
                if (!PreRemoveTabPage(i))
                    return;
            TabPages.Remove(TabPages[i]);
            PosRemoveTabPage?.Invoke(i);
        }

        private void SendAddTab()
        {
            if (AddTabPage != null)
                AddTabPage();
        }
    }
    class PerseoTabPage: TabPage
    {
        public override string Text { get => base.Text; set { 
                base.Text = value;
                // The "+" tab keeps its text unpadded.
                if (Name != "+")
                {
                    // The screen's DC: the page's own window may not exist yet (under Mono a page
                    // whose window is made before it has a parent is never painted).
                    Graphics g = Graphics.FromHwnd(IntPtr.Zero);
                    int len = (int)g.MeasureString(value, font).Width;
                    if(len < minW)
                    {
                        int spcTamanho = (int)g.MeasureString(" ", font).Width;
                        // The number of spaces is the missing width divided by a space's width.
                        // For example, with minW 38, text 20 and space 3, six spaces are added.
                        // len is fixed before the loop, so adding text does not change the count.
                        for (int i = 0; i < (this.minW - len) / spcTamanho; i++)
                        {
                            base.Text += " ";
                        }
                    }

                }        
            } }

        private static int currentDPI = (int)Registry.GetValue(
             @"HKEY_CURRENT_USER\Control Panel\Desktop\WindowMetrics", "AppliedDPI", 96);
        /// <summary>
        /// This is the inverse of the control's scale. For example, 144 DPI gives about 0.667, so
        /// the 8.25 pt font becomes about 5.5 pt and minW becomes 25.
        /// </summary>
        private static float scale = 96.0f / currentDPI;
        private static readonly Font font = new Font("Microsoft Sans Serif", 8.25f * scale);
        private int minW = (int)(38 * scale);
        public PerseoTabPage() : base()
        {
        }
    }
}
