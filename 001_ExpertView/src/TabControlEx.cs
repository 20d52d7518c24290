using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.Drawing.Design;


namespace  ExpertView
{
/// <summary>
/// On pressing the left mouse button on a tab:
///  Register Mouse Down coordinates on a TabControlEx.
///   (for proper 'direction_of_movement' detection)
/// then (when moving the cursor) check what direction
/// (analysing TabAt_WithDirectionCheck())
///  and Swap() a dragged tab with a new tab at that position.
/// </summary>
      [DesignerCategory("Code")]
      public class TabControlEx : TabControl
   {
            private const bool IsUsingLastTabAsAddButton = false;
            private const int AddTabButtonIndexCorr = 0;

            private   Rectangle DraggedTabRect;
            private   Point     MouseDownPoint;
            
            private bool IsTabsBeenReordered;
            private bool IsHandlerOn_TabControl_MouseMove;

            public TabPage DraggedTab  { get; protected set; }
            public event Action TabsReordered;

            public bool IsTabsReorderAllowed { get; set; }
        /// <summary>
        /// Implements Drag-Reorder capability for the .TabPages of a TabControlEx.
        /// </summary>
        public  TabControlEx() : base()
        {
          this.MouseDown += new MouseEventHandler(TabControl_MouseDown);
          this.MouseUp   += new MouseEventHandler(TabControl_MouseUp);

          IsTabsReorderAllowed           = false;
          IsTabsBeenReordered            = false;
          IsHandlerOn_TabControl_MouseMove = false; 

        }
    // .................................................
        private void TabControl_MouseDown(object sender, MouseEventArgs e)
        {
          int tab_idx_at_pos = TabIndexAt(e.Location);

          // Only a left press on an existing tab starts a drag. TabIndexAt returns -1 when no tab
          // is hit.
          if (  IsTabsReorderAllowed 
               && e.Button == MouseButtons.Left 
               && tab_idx_at_pos > -1 && tab_idx_at_pos <  TabCount) // valid TabPage.
          {
            DraggedTab     = this.TabPages[tab_idx_at_pos];
            DraggedTabRect = this.GetTabRect(tab_idx_at_pos);

            IsTabsBeenReordered = false;
            // MouseMove is hooked only while a drag may be in progress. This avoids hit-testing on
            // every move otherwise.
            HandlerOnOff_TabControl_MouseMove(true); 
          }
          else
          {
            DraggedTab = null;
          }   
          
          // Stored on every press, so TabIndexAt_LastMouseDownCoords also works when no drag
          // started.
          MouseDownPoint = e.Location;
        } 
    // .................................................
        private void TabControl_MouseMove(object sender, MouseEventArgs e)
        {
          if (DraggedTab == null)
          { 
            return; 
          }

          TabPage tab_at_position = TabAt_WithDirectionCheck(e.Location, DraggedTabRect, MouseDownPoint);
      
          if (   (tab_at_position != null)
              && (tab_at_position != DraggedTab) ) // then it is not Dragged (or nulL), but some other tab.
          {
            Swap(DraggedTab, tab_at_position); 
            // Keeps the dragged tab selected after its position changes.
            SelectedTab = DraggedTab; 
          }
        
        }
       // .................................................
        private void TabControl_MouseUp(object sender, MouseEventArgs e)
        {
          if (IsTabsReorderAllowed)
          {
            // The handler is detached on any release while reordering is allowed, even if no drag
            // started.
            HandlerOnOff_TabControl_MouseMove(false); 
          
            if (IsTabsBeenReordered)
            {
              OnTabsReordered();
              // Cleared after notifying, so a later press-release without a swap does not notify
              // again.
              IsTabsBeenReordered = false;
            }
          }
        } 
      // .................................................. 
        private void HandlerOnOff_TabControl_MouseMove(bool on)
        {
          // The flag keeps the handler from being added twice or removed when it isn't attached.
          if (IsHandlerOn_TabControl_MouseMove != on) // not to duplicate.
          {
            if (on)   this.MouseMove +=  new MouseEventHandler(TabControl_MouseMove);
            else      this.MouseMove -=  new MouseEventHandler(TabControl_MouseMove);
            
            IsHandlerOn_TabControl_MouseMove  = on; 
          }
        }
      // ..................................................
      private void OnTabsReordered()
      {
        if (TabsReordered != null)
        {
          TabsReordered();
        }
      }

      // ..................................................
      private TabPage TabAt_WithDirectionCheck(Point position, Rectangle draggedTabRect, Point mouseDownPoint)
      {
        // Direction is measured from the press point, not from the last move. Zero movement counts
        // as "to right".
        bool toLeft = position.X < mouseDownPoint.X;

        Rectangle tab_rect;
        int       min_width;
        for (int i = 0, count = TabCount;  i < count;  i++)
        {
          tab_rect = GetTabRect(i);

          // The hit area is cut to the narrower of the dragged tab and the tab under test. A wide
          // neighbour then only swaps near its far edge. Example: dragged tab 40 px wide,
          // neighbour 100 px, moving right: only the neighbour's right-most 40 px trigger a swap.
          min_width = (draggedTabRect.Width < tab_rect.Width) ? draggedTabRect.Width : tab_rect.Width;

          if (toLeft)
          {
            tab_rect.Width = min_width;
          }
          else // to right
          {
            // Moving right keeps the right end of the tab's rectangle. Moving left keeps the left
            // end, from the unchanged Location.
            tab_rect.Location = new Point(tab_rect.Right - min_width ,tab_rect.Y); 
            tab_rect.Width    = min_width;
          }   


          if (tab_rect.Contains(position))
          {
            return TabPages[i];
          }
        }

        return null;
      }
      // ..................................................
      public int TabIndexAt_LastMouseDownCoords()
      {
        return TabIndexAt(MouseDownPoint);
      }
      // ..................................................
      /// <summary>
      /// Probe .TabPages for Containing(position) and return its Index or -1.
      /// </summary>
      public int TabIndexAt(Point position)
      {
        for (int i = 0, count = TabCount; i < count; i++)
        {
          if (this.GetTabRect(i).Contains(position))
          {
            return i;
          }
        }

        return -1; 
      }
      // ................................................
      private void Swap(TabPage draggedTab, TabPage tab)
      {
        int indTabOrig = TabPages.IndexOf(draggedTab);
        int indTabNew  = TabPages.IndexOf(tab);

        // The two pages trade indices, so the dragged tab ends up where the other one was. Both
        // pages are in TabPages, since they came from it. Each page is taken out and put back at
        // the other's index: Mono's TabPages[i] = page does not replace the page at i (it drops
        // one), while Remove and Insert work there and under .NET alike.
        TabPages.Remove(draggedTab);
        TabPages.Insert(indTabNew, draggedTab);
        TabPages.Remove(tab);
        TabPages.Insert(indTabOrig, tab);

        // Records the change so MouseUp raises TabsReordered once per drag instead of once per
        // swap.
        IsTabsBeenReordered = true;
      }
     
      // ..................................................
      protected override void WndProc(ref Message m)
       {
          // Widens the page area that the native control reports for its tabs. Left moves out 3
          // px, Right 1, Top 1 and Bottom 2, so pages cover more of the border.
          if (m.Msg == 0x1328) // TCM_ADJUSTRECT = 0x1328
          {
            RECT rc = (RECT)m.GetLParam(typeof(RECT));
            rc.Left   -= 3;

            rc.Right  += 1;
            rc.Top    -= 1; 
            rc.Bottom += 2;

            // Writes the changed rectangle back into the message's buffer before the base handler
            // runs, so the control uses the enlarged area.
            Marshal.StructureToPtr(rc,m.LParam,true);
          }
          
          base.WndProc (ref m);  // call .WndProc().
        }
    // .................................................
   }
}
