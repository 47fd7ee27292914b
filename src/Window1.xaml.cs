/*
 * Runs the game window, where a human player (index 0) and a computer player (index 1) share one
 * Game. Ante starts a round. Toss and call set the human's move and let the computer choose its
 * own; executeMoves then either flips the coin or scores the calls to settle a win or a draw. The
 * text boxes are refreshed from the game and players after every ante and move, and the posterior
 * shown is the computer's.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Lola {
  /// <summary>
  /// Interaction logic for Window1.xaml
  /// </summary>
  public partial class Window1 : Window {
    private Game game;
    private List<Player> players;
    private Dictionary<Player,int>score = new Dictionary<Player, int>();
    private System.Media.SoundPlayer soundPlayer;
    private bool mute;
    private bool antedUp;

    /// <summary>
    /// The coin probabilities and their prior must line up index by index, and updatePosteriorBoxes
    /// reads exactly three entries.
    /// </summary>
    private double[] _pis = new double[] {0.4, 0.5, 0.6};
    private double[] _prior = new double[] {1.0/3.0, 1.0/3.0, 1.0/3.0};

    public Window1() {
      InitializeComponent();

      game = new Game(_pis, _prior);
      players = new List<Player>();
      for (int ind = 0; ind < 2; ind++) {
        players.Add(new Player(game));
      }

      score = new Dictionary<Player, int>();
      foreach (Player player in players) {
        score.Add(player, 0);
      }
      

      // This modal dialog blocks until it closes and supplies the human's name; the computer
      // player takes the machine name.
      Window3 newWindow = new Window3();
      newWindow.ShowDialog();
      players[0].Name = newWindow.PlayerName;
      players[1].Name = Environment.MachineName;
      balanceBox.Text = "0";

      resetButtons();
      initializeSoundPlayer();
      mute = false;
    }

    private void initializeSoundPlayer() {
      soundPlayer = new System.Media.SoundPlayer();
    }

    private void updateTextBoxes() {
      potBox.Text = game.Pot.ToString("F2");
      totalBetBox.Text = players[0].TotalBet.ToString("F2");
      balanceBox.Text = players[0].Balance.ToString("F2");
      headsBox.Text = game.Counts[1].ToString();
      tailsBox.Text = game.Counts[0].ToString();
    }

    private void anteButton_Click(object sender, RoutedEventArgs e) {
      ante();
    }

    private void ante() {
      // TotalBet is zeroed after Reset so each player's stake counts from this ante alone; each
      // player pays 1, so the pot gains 2.
      game.Reset();
      foreach (Player player in players) {
        player.Reset();
        player.TotalBet = 0;
        player.Ante(1);
      }

      anteButton.IsEnabled = false;
      callButton.IsEnabled = true;
      tossButton.IsEnabled = true;
      quitButton.IsEnabled = false;
      antedUp = true;
      
      updateTextBoxes();
      updatePosteriorBoxes();
    }

    private void updatePosteriorBoxes() {
      posterior0Box.Text = players[1].Posterior[0].ToString("F3");
      posterior1Box.Text = players[1].Posterior[1].ToString("F3");
      posterior2Box.Text = players[1].Posterior[2].ToString("F3");
    }

    private void executeToss() {
      foreach (Player player in players) {
        // Bets are placed before the toss so the payoff each player computes in RegisterToss
        // already counts this stake.
        player.PlaceBet(1);
      }

      int tossValue = game.Toss();

      playSound("coinToss");

      foreach (Player player in players) {
        player.RegisterToss(tossValue);
      }
    }
    
    private void executeWin(Player winner) {
      game.RewardVictory(winner);
      playSound("cheering");
      MessageBox.Show(winner.Name + " Wins!\nThe correct value was " + game.TruePi().ToString());
      // Returns the controls to the pre-ante state, so the next round needs a new ante.
      resetButtons();
    }
 
    private void executeDraw() {
      playSound("ooing");
      MessageBox.Show("No winner.\n Counts have been reset, and a new coin chosen.\nThe correct value was " + game.TruePi().ToString());
      // After a draw, a new coin is picked and counts and posteriors are cleared, but the pot, the
      // stakes and the enabled buttons stay, so play goes on without a new ante.
      game.Reset();
      foreach (Player player in players) {
        player.Reset();
      }
    }
    
    private void executeMoves() {
      // The coin is flipped only when both players ask for a toss; otherwise the round is settled
      // now.
      if (players[0].NextMove[0] == "toss" & players[1].NextMove[0] == "toss") {
        executeToss();
      }
      else {
        foreach (Player player in players) {
          if (player.NextMove[0] == "toss") {
            score[player] = 0;
          }
          else {
            // A toss scores 0, a correct call 1 and a wrong call -1. A wrong human call against a
            // computer toss gives -1 - 0 = -1, so the computer wins, while two correct calls give
            // 0 and a draw.
            score[player] = game.ExamineCall(Double.Parse(player.NextMove[1])) ? 1 : -1;
          }
        }
        int differential = score[players[0]] - score[players[1]];
        if (differential == 0) {
          executeDraw();
        }
        else {
          Player winner = differential > 0 ? players[0] : players[1];
          executeWin(winner);
        }
      }

      updateTextBoxes();
      updatePosteriorBoxes();
    }

    private void resetButtons() {
      tossButton.IsEnabled = false;
      callButton.IsEnabled = false;
      quitButton.IsEnabled = true;
      anteButton.IsEnabled = true;
      antedUp = false;
    }

    private void callButton_Click(object sender, RoutedEventArgs e) {
      call();
    }

    private void call() {
      Window2 newWindow = new Window2();
      foreach (double pi in game.Pis) {
        newWindow.piBox.Items.Add(pi);
      }

      newWindow.ShowDialog();

      // With nothing picked no move is made, and the round goes on.
      if (newWindow.piBox.SelectedItem == null)
        return;
      // The items were added as doubles, so the selected item unboxes to a double.
      double chosenPi = (double) newWindow.piBox.SelectedItem;
      players[0].NextMove = new string[] {"call", chosenPi.ToString()};
      players[1].ChooseNextMove();
      executeMoves();
    }

    private void tossButton_Click(object sender, RoutedEventArgs e) {
      toss();
    }

    private void toss() {
      players[0].NextMove = new string[] { "toss" };
      players[1].ChooseNextMove();
      executeMoves();
    }

    private void quitButton_Click(object sender, RoutedEventArgs e) {
      quit();
    }

    private void quit() {
      Close();
    }

    private void muteBox_Checked(object sender, RoutedEventArgs e) {
      mute = true;
    }

    private void muteBox_Unchecked(object sender, RoutedEventArgs e) {
      mute = false;
    }
    
    private void playSound(string sound) {
      if (mute)
        return;
      // A name that matches none of these leaves the previous stream in place.
      if (sound == "coinToss")
        soundPlayer.Stream = Lola.Properties.Resources.coin_flip;
      else if (sound == "coinTable")
        soundPlayer.Stream = Lola.Properties.Resources.coinstable;
      else if (sound == "cheering")
        soundPlayer.Stream = Lola.Properties.Resources.small_exterior_crowd_applause_with_cheering;
      else if (sound == "booing")
        soundPlayer.Stream = Lola.Properties.Resources.small_group_of_people_booing;
      else if (sound == "ooing")
        soundPlayer.Stream = Lola.Properties.Resources.small_crowd_saying_ooo;
      soundPlayer.Play();
    }

    private void Window_KeyDown(object sender, KeyEventArgs e) {
      // Ante is allowed only outside a round, and toss and call only inside one, matching the
      // enabled buttons.
      if (e.Key == Key.A && !antedUp) {
        ante();
      }
      else if (e.Key == Key.Q) {
        quit();
      }
      else if (e.Key == Key.T && antedUp) {
        toss();
      }
      else if (e.Key == Key.C && antedUp) {
        call();
      }
    }
  }
}
