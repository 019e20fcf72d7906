/*
 * Constructor calls InitializeComponent to load the XAML-defined visual tree; nothing else runs.
 */
using System.Windows;
using System.Windows.Controls;

namespace VideoCompressor.Controls
{
  public partial class RoundButtonSettings : UserControl
  {
    public RoundButtonSettings()
    {
      this.InitializeComponent();
    }
  }
}
