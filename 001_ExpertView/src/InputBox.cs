/*
 * Builds a modal selection dialog from an InputBoxParams. The checked list of names is filled and
 * pre-ticked from the params, and the point and direction drop-downs on the bottom panel are
 * hidden when HideBearPosition is set. OK and Cancel close it with the matching DialogResult. The
 * caller then reads SelectedIndexes, SelectedPoint and SelectedDirection, which read the live
 * controls, not the params. With HideBearPosition the last two give null and FROM_PDP whatever the
 * drop-downs hold.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ExpertMath;
using static ExpertMath.MathLib;

namespace ExpertView
{
    /// <summary>
    /// The selection dialog that InputBoxParams holds the state of: tick names (only one with
    /// SingleSelection), then a point among the bearings and a direction unless HideBearPosition.
    /// It opens with the selection stored in the params; the caller reads the new one after OK.
    /// </summary>
    public class InputBox : Form
    {
        public CheckedListBox ListNames { get; } = new CheckedListBox();
        public ComboBox ComboBoxPoint { get; } = new ComboBox();
        public ComboBox ComboBoxDirection { get; } = new ComboBox();

        private readonly InputBoxParams Params;

        public int[] SelectedIndexes
        {
            // Empty when nothing is ticked; Form1 treats an empty result as no selection.
            get { return ListNames.CheckedIndices.Cast<int>().ToArray(); }
        }

        public string SelectedPoint
        {
            get { return Params.HideBearPosition ? null : (string)ComboBoxPoint.SelectedItem; }
        }

        public Direction SelectedDirection
        {
            // This is the inverse of the mapping set in the constructor. Item i stands for
            // direction value i + 1, because the list is filled from VERTICAL upward.
            get { return Params.HideBearPosition ? Direction.FROM_PDP : (Direction)(ComboBoxDirection.SelectedIndex + 1); }
        }

        public InputBox(InputBoxParams inputBoxParams)
        {
            Params = inputBoxParams;
            Text = Properties.Resources.ГруппаВыборок;
            Width = 420;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;

            ListNames.Dock = DockStyle.Fill;
            ListNames.CheckOnClick = true;
            ListNames.Items.AddRange(Params.Names);
            // The stored indices are re-ticked, so each must lie within Names.
            if (Params.SelectedIndexes != null) foreach (int i in Params.SelectedIndexes) ListNames.SetItemChecked(i, true);
            // This is attached after the stored ticks are applied, so it does not act on them.
            // From then on, checking an item unticks every other ticked one, and unticking needs
            // no action.
            if (Params.SingleSelection) ListNames.ItemCheck += (s, e) =>
            {
                // ItemCheck fires before the new state is applied. The test against e.Index keeps
                // the item being checked from being unticked.
                if (e.NewValue == CheckState.Checked) foreach (int i in ListNames.CheckedIndices) if (i != e.Index) ListNames.SetItemChecked(i, false);
            };

            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 64, FlowDirection = FlowDirection.LeftToRight };
            ComboBoxPoint.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxPoint.Width = 180;
            foreach (Bearing bearing in Params.Bearings) ComboBoxPoint.Items.Add(bearing.name);
            // Picks the stored point if it is among the bearing names. Otherwise IndexOf gives -1
            // and Math.Max falls back to the first item, or to -1 (no selection) when there are no
            // bearings. A null stored point becomes "" so IndexOf is not handed null.
            ComboBoxPoint.SelectedIndex = Math.Max(ComboBoxPoint.Items.IndexOf(Params.SelectedPoint ?? ""), ComboBoxPoint.Items.Count > 0 ? 0 : -1);
            ComboBoxDirection.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxDirection.Width = 180;
            for (Direction d = Direction.VERTICAL; d <= Direction.AXIAL; d++) ComboBoxDirection.Items.Add(DirectionToString(d, false));
            // The item index is the direction value minus one, so any stored value below 1 clamps
            // to the first item.
            ComboBoxDirection.SelectedIndex = Math.Max((int)Params.SelectedDirection - 1, 0);
            ComboBoxPoint.Visible = ComboBoxDirection.Visible = !Params.HideBearPosition;

            Button buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            panel.Controls.AddRange(new Control[] { ComboBoxPoint, ComboBoxDirection, buttonOk, buttonCancel });
            // Enter and Esc press these buttons, and their DialogResult closes the modal dialog.
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;

            // The list is added before the panel. The panel claims the bottom strip first, and the
            // Fill-docked list takes what is left.
            Controls.Add(ListNames);
            Controls.Add(panel);
        }
    }
}
