using System.Windows.Forms;
using System.Drawing;

namespace ConfiguratorV2
{
    class MergedCell
    {
        /// <summary>
        /// Centres the text in the rectangle, one pixel shorter so the text stays clear of the
        /// lower border line.
        /// </summary>
        private static void DrawString(string _Text, Rectangle _Rect, Graphics _Gr, Font _Font, Brush _Brush)
        {
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.FitBlackBox;

            _Rect.Height -= 1;
            _Gr.DrawString(_Text, _Font, _Brush, _Rect, sf);
            sf.Dispose();
        }

        /// <summary>
        /// Метод позволяет отрисовать текст для указанных колонок DataGridView. Так можно отрисовать ячейки "под" указанными, объеденив их
        /// </summary>
        /// <param name="_DGV">Ссылка на грид. В данном примере - 'this'</param>
        /// <param name="_StartCell">Индекс первой колонки. В данном примере: 2</param>
        /// <param name="_NumCells">Количество объеденяемых ячеек. В данном примере 5</param>
        /// <param name="_TopText">Текст, который будет отображен в верхней (отдельной) ячейке, отображающей объединенную колонку</param>
        /// <param name="e">Параметр события DataGridView_Paint</param>
        public static void DrawMergedCell(DataGridView _DGV, int _StartCell, int _NumCells, string _TopText, DataGridViewCellPaintingEventArgs e)
        {
            // Must be called from the CellPainting handler of the last column in the group: the
            // band extends leftwards from that cell.
            Color clrHead = _DGV.ColumnHeadersDefaultCellStyle.BackColor;
            Brush bkgrBr = new SolidBrush(clrHead);
            Font fnt = new Font(_DGV.DefaultCellStyle.Font.Name, 7.5f);
            SolidBrush fntBr = new SolidBrush(_DGV.DefaultCellStyle.ForeColor);
            //Get the column header cell bounds
            Rectangle oRectangle = new Rectangle();
            oRectangle.Y = e.CellBounds.Y;
            oRectangle.Height = e.CellBounds.Height / 2;
            // Begins at the right edge of the painted cell; subtracting each column width walks
            // the band left, e.g. widths 60 and 40 give X = right - 100, Width 100.
            oRectangle.X = e.CellBounds.X + e.CellBounds.Width;

            //Consider the widths of the cells in the column header
            for (int i = _StartCell; i > _StartCell - _NumCells; i--)
            {
                int cw = _DGV.Columns[i].Width;
                oRectangle.X -= cw;
                oRectangle.Width += cw;
            }

            //Draw the top heard here
            oRectangle.Y += 2;
            // Inset 2 px from the top and right so the cell borders stay visible.
            oRectangle.Width -= 2;

            e.Graphics.FillRectangle(bkgrBr, oRectangle);
            Point p1 = new Point();
            p1.X = oRectangle.X;
            p1.Y = oRectangle.Y + oRectangle.Height;
            Point p2 = new Point();
            p2.X = oRectangle.X + oRectangle.Width - 1;
            p2.Y = p1.Y;
            using (Pen pen = new Pen(SystemColors.ControlDark, 1))
            {
                e.Graphics.DrawLine(pen, p1, p2);
            }

            DrawString(_TopText, oRectangle, e.Graphics, fnt, fntBr);

            Rectangle r = new Rectangle();
            r.X = e.CellBounds.X;
            r.Width = e.CellBounds.Width;
            // The lower row starts under the band line and has the same half height.
            r.Y = oRectangle.Y + oRectangle.Height;
            r.Height = oRectangle.Height;

            //Draw the text displayed in the cells in the column header here.
            string hdr = _DGV.Columns[e.ColumnIndex].HeaderText;
            DrawString(hdr, r, e.Graphics, fnt, fntBr);

            // The painted column's own caption is drawn above; this loop adds the captions of the
            // remaining columns to its left, moving r left by each width.
            for (int i = _StartCell - 1; i > _StartCell - _NumCells; i--)
            {
                hdr = _DGV.Columns[i].HeaderText;
                int cw = _DGV.Columns[i].Width;
                r.X -= cw;
                r.Width = cw;
                DrawString(hdr, r, e.Graphics, fnt, fntBr);
            }
            bkgrBr.Dispose();
            fnt.Dispose();
            fntBr.Dispose();
        }
    }
}
