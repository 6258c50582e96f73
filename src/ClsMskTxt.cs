using System.Windows.Forms;

namespace GPRS_Utility
{
    /// <summary>
    /// Masked box that StartCellEdit puts over a "msk" cell; it keeps the cell it edits.
    /// </summary>
    public class ClsMskTxt : MaskedTextBox
    {
        public DataGridViewCell cell;

        public ClsMskTxt(DataGridViewCell dgvCell)
        {
            cell = dgvCell;
        }
    }
}
