/*
 * Custom painting helpers for the grids. DrawImage replaces a button cell's text with an icon
 * chosen by column name. UpdateCellColors tints editable text cells so they stand out from
 * read-only ones.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ConfiguratorV2
{
    /// <summary>
    /// Draws the icons of the grids' button cells and marks the cells being edited.
    /// </summary>
    public static class ButtonPainter
    {
        /// <summary>
        /// The suffix of the column name picks the icon. A column that matches none returns without
        /// setting Handled, so the grid paints that cell normally.
        /// </summary>
        public static void DrawImage(DataGridViewButtonCell cell, DataGridViewCellPaintingEventArgs e, string columnName)
        {
            Image img = null;
            if (columnName.EndsWith("Edit")) img = Properties.Resources.edit;
            if (columnName.EndsWith("AdvancedSettings")) img = Properties.Resources.advancedsettings;
            if (columnName.EndsWith("Delete")) img = Properties.Resources.delete;
            if (img == null) return;

            // Paints background, border and button face but leaves out the text, so the icon is
            // drawn on an empty button.
            e.Paint(e.CellBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
            // The icon is at most 16 px and keeps 2 px free on each side. A 100x22 cell gives
            // min(16, 18) = 16, drawn at Left+42, Top+3; a cell 12 px high gives 8.
            int size = System.Math.Min(16, System.Math.Min(e.CellBounds.Width, e.CellBounds.Height) - 4);
            e.Graphics.DrawImage(img, e.CellBounds.Left + (e.CellBounds.Width - size) / 2, e.CellBounds.Top + (e.CellBounds.Height - size) / 2, size, size);
            e.Handled = true;
        }

        public static void UpdateCellColors(DataGridView grid)
        {
            foreach (DataGridViewRow row in grid.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell is DataGridViewButtonCell || cell is DataGridViewCheckBoxCell) continue;
                    // Colors are set only when this runs, so it must be called again after any
                    // cell's ReadOnly changes.
                    cell.Style.BackColor = cell.ReadOnly ? grid.DefaultCellStyle.BackColor : Color.LightYellow;
                }
            }
        }
    }
}
