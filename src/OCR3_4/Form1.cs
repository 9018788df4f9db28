using System.Windows.Forms;

namespace OCR3_4
{
    /// <summary>
    /// The main window. Nothing in the program names a control or a feature of it, so it has none.
    /// </summary>
    internal class Form1 : Form
    {
    }
}
