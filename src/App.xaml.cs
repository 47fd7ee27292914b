using System.Windows;

namespace Lola {
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : Application {
  }
}
