/*
 * WPF user control with no logic beyond its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace VideoCompressor.Controls
{
  public partial class RoundButtonClose : UserControl
  {
    public RoundButtonClose()
    {
      this.InitializeComponent();
    }
  }
}
