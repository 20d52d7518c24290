using System;
using System.Windows.Forms;

namespace ExpertView
{
    /// <summary>
    /// Ticking one of several selected items ticks them all the same way, and one
    /// ItemsCheckChangedEvent is raised for the whole batch. Nothing is raised before InitOnShown
    /// (a ListView raises ItemChecked while its handle is made) or while the handler is switched
    /// off by Set_ItemCheckHandler_Right(false).
    /// </summary>
    public class ListViewMultiselectController
    {
        private readonly ListView ListView;
        private bool IsShown;
        private bool IsHandlerOn = true;
        private bool IsInBatch;

        public event EventHandler ItemsCheckChangedEvent;

        public ListViewMultiselectController(ListView listView)
        {
            ListView = listView;
            ListView.ItemChecked += ListView_ItemChecked;
        }

        public void Set_ItemCheckHandler_Right(bool on)
        {
            IsHandlerOn = on;
        }

        public void InitOnShown()
        {
            IsShown = true;
        }

        private void ListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (!IsShown || !IsHandlerOn || IsInBatch) return;

            if (e.Item.Selected && ListView.SelectedItems.Count > 1)
            {
                IsInBatch = true;
                foreach (ListViewItem item in ListView.SelectedItems) item.Checked = e.Item.Checked;
                IsInBatch = false;
            }
            ItemsCheckChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
