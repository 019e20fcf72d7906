/*
 * Code-behind that only builds this WPF control from its XAML definition.
 */
using System.Windows;
using System.Windows.Controls;

namespace VideoCompressor.Controls
{
  public partial class RoundButtonHelp : UserControl
  {
    public RoundButtonHelp()
    {
      this.InitializeComponent();
    }
  }
}
