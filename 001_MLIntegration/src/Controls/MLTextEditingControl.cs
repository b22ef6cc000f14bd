/*
 * Text editor for grid cells that keeps Ctrl+Enter for itself when it is multiline and accepts
 * returns. Every other key, including Enter with Shift or Alt added, follows the base text box
 * editor's rules.
 */
using System.Windows.Forms;

namespace MLIntegration.Controls
{
    class MLTextEditingControl:DataGridViewTextBoxEditingControl
    {
        public override bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            if ((keyData & Keys.KeyCode) == Keys.Enter &&
                ((keyData & (Keys.Shift | Keys.Control | Keys.Alt)) ==
                Keys.Control) &&
                this.Multiline && this.AcceptsReturn)
            {
                return true;
            }

            return base.EditingControlWantsInputKey(keyData,
                    dataGridViewWantsInputKey);
        }
    }
}
