/*
 * Checks Game and Player through one round: the ante fills the pot, each toss adds both bets and
 * shifts the computer's posterior, the computer calls once heads favour the 0.6 coin, the winner
 * takes the pot, and a draw carries it over. The helpers ante and executeToss repeat Window1's
 * order of calls, so each fact starts the way the window does. Games with a sure prior or a sure
 * coin pin down SelectNewCoin and Toss without relying on chance.
 */
using System;
using Xunit;

namespace Lola.Tests {
  /// <summary>
  /// Game and Player joined as Window1 joins them: one Game with the three coins and an even
  /// prior, the person at index 0 and the computer at index 1.
  /// </summary>
  public class GameTests {
    /// <summary>
    /// xUnit builds a new GameTests for each fact, so every test starts with a fresh Game and fresh
    /// players.
    /// </summary>
    private Game game = new Game(new double[] {0.4, 0.5, 0.6}, new double[] {1.0/3.0, 1.0/3.0, 1.0/3.0});
    private Player person;
    private Player computer;

    public GameTests() {
      person = new Player(game);
      computer = new Player(game);
    }

    /// <summary>
    /// As Window1.ante.
    /// </summary>
    private void ante() {
      game.Reset();
      foreach (Player player in new[] {person, computer}) {
        player.Reset();
        player.TotalBet = 0;
        player.Ante(1);
      }
    }

    /// <summary>
    /// As Window1.executeToss.
    /// </summary>
    private int executeToss() {
      person.PlaceBet(1);
      computer.PlaceBet(1);
      int tossValue = game.Toss();
      person.RegisterToss(tossValue);
      computer.RegisterToss(tossValue);
      return tossValue;
    }

    [Fact]
    public void AnteFillsThePotAndTheComputerTossesFirst() {
      ante();

      Assert.Equal(2, game.Pot);
      foreach (Player player in new[] {person, computer}) {
        // An ante of 1 each leaves every balance at -1, and the two antes make the pot of 2.
        Assert.Equal(-1, player.Balance);
        Assert.Equal(1, player.TotalBet);
      }
      Assert.Equal(new[] {0, 0}, game.Counts);
      computer.ChooseNextMove();
      Assert.Equal(new[] {"toss"}, computer.NextMove);
    }

    [Fact]
    public void TossRaisesThePotCountsAndUpdatesThePosterior() {
      ante();
      int tossValue = executeToss();

      // Two antes of 1 plus two bets of 1 give a pot of 4.
      Assert.Equal(4, game.Pot);
      Assert.Equal(1, game.Counts[tossValue]);
      Assert.Equal(0, game.Counts[1 - tossValue]);
      // One head gives 0.4/1.5, 0.5/1.5 and 0.6/1.5; one tail the same weights reversed.
      double[] expected = {0.267, 0.333, 0.4};
      if (tossValue == 0)
        Array.Reverse(expected);
      for (int piInd = 0; piInd < 3; piInd++)
        Assert.Equal(expected[piInd], computer.Posterior[piInd], 3);
    }

    [Fact]
    public void ComputerCallsOnceItsPayoffIsPositiveAndTheWinnerTakesThePot() {
      ante();
      // Heads given in place of Game.Toss: two leave 0.6 at 0.47 of the weight, below the half
      // that a positive payoff needs, and the third lifts it to 0.53.
      for (int heads = 1; heads <= 3; heads++) {
        person.PlaceBet(1);
        computer.PlaceBet(1);
        // Only the computer is told of the head; game.Counts stays at zero, since Game.Toss is
        // never called here.
        computer.RegisterToss(1);
        computer.ChooseNextMove();
        if (heads < 3)
          Assert.Equal("toss", computer.NextMove[0]);
      }

      Assert.Equal("call", computer.NextMove[0]);
      // A call carries the chosen heads chance as text in its second element.
      Assert.Equal(game.Pis[2], Double.Parse(computer.NextMove[1]));
      foreach (double pi in game.Pis)
        Assert.Equal(pi == game.TruePi(), game.ExamineCall(pi));

      game.RewardVictory(computer);
      // The computer paid 1 to ante and 3 in bets, leaving -4; the pot of 2 + 6 = 8 brings it to
      // 4.
      Assert.Equal(4, computer.Balance);
      Assert.Equal(0, computer.TotalBet);
      Assert.Equal(0, game.Pot);
    }

    [Fact]
    public void DrawKeepsThePotAndGivesBackThePrior() {
      ante();
      executeToss();

      // Resetting without RewardVictory is a draw: the pot of 4 carries over, while counts and
      // posterior go back to the prior.
      game.Reset();
      computer.Reset();

      Assert.Equal(4, game.Pot);
      Assert.Equal(new[] {0, 0}, game.Counts);
      Assert.Equal(new[] {1.0/3.0, 1.0/3.0, 1.0/3.0}, computer.Posterior);
      Assert.Equal(new[] {1.0/3.0, 1.0/3.0, 1.0/3.0}, game.Prior);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void SelectNewCoinTakesTheCoinThatThePriorPointsTo(int coin) {
      double[] prior = new double[3];
      // All weight on one coin and none elsewhere, so each of the 20 draws must pick that coin.
      prior[coin] = 1;
      Game sure = new Game(new double[] {0.4, 0.5, 0.6}, prior);

      for (int draw = 0; draw < 20; draw++) {
        sure.SelectNewCoin();
        Assert.Equal(sure.Pis[coin], sure.TruePi());
      }
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void TossOnASureCoinCountsOnItsSide(int side) {
      // A single coin with heads chance 0 or 1 lands on that one side every time, with 1 counted
      // as heads.
      Game sure = new Game(new double[] {side}, new double[] {1});

      for (int toss = 0; toss < 20; toss++)
        Assert.Equal(side, sure.Toss());
      Assert.Equal(20, sure.Counts[side]);
      Assert.Equal(0, sure.Counts[1 - side]);
    }
  }
}
