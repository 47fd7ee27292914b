using System.Windows;

namespace Lola {
  /// <summary>
  /// Interaction logic for Window3.xaml: asks the person's name before the first round.
  /// </summary>
  public partial class Window3 : Window {
    public Window3() {
      InitializeComponent();
    }

    private void okButton_Click(object sender, RoutedEventArgs e) {
      Close();
    }

    public string PlayerName {
      get { return nameBox.Text; }
    }
  }
}
