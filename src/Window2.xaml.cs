using System.Windows;

namespace Lola {
  /// <summary>
  /// Interaction logic for Window2.xaml: the person picks the heads chance to call from piBox.
  /// </summary>
  public partial class Window2 : Window {
    public Window2() {
      InitializeComponent();
    }

    private void okButton_Click(object sender, RoutedEventArgs e) {
      Close();
    }
  }
}
