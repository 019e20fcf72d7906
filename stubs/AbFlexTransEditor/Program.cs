// Stand-in for the maker's translation editor AbFlexTransEditor.exe, its own program, which is not
// rebuilt: it says which file it was asked to open and exits. It edits nothing.
using System.Windows.Forms;

namespace AbFlexTransEditor
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            MessageBox.Show("The translation editor is not part of this build. Asked to open: " + string.Join(" ", args), "AbFlexTransEditor");
        }
    }
}
