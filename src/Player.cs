/*
 * Models a contestant who keeps a Bayesian posterior over the game's possible heads probabilities
 * and tracks the money staked. After each toss, RegisterToss updates the posterior and an expected
 * payoff. ChooseNextMove uses that payoff to decide between calling the most likely probability
 * and asking for another toss. Reset must follow each new coin so the posterior starts again from
 * the game's prior.
 */
using System;
using System.Linq;

namespace Lola {
  public class Player {
    private string[] nextMove; // {"call", pi} or {"toss"}
    public string Name = string.Empty;
    private Game game;
    private double balance;
    private double totalBet;
    private double expectedPayoff;
    private double bestPi;
    private double[] posterior;

    public Player(Game _game) {
      game = _game;
      balance = 0;
      totalBet = 0;
      Reset();
    }

    public void Reset() {
      expectedPayoff = double.NaN;
      // The prior is cloned so that updates never write into the game's prior array.
      posterior = (double[])game.Prior.Clone();
    }

    public void RegisterToss(int tossValue) {
      double totalProb = 0;
      for (int piInd = 0; piInd < posterior.Count(); piInd++) {
        // Weights each entry by the likelihood of the toss: pi for heads and 1 - pi for tails.
        // From an even prior over 0.4, 0.5 and 0.6, a head gives 0.133, 0.167 and 0.2, which sum
        // to 0.5.
        posterior[piInd] *= tossValue == 1 ? game.Pis[piInd] : 1 - game.Pis[piInd];
        totalProb += posterior[piInd];
      }
      double greatestProb = -1;
      for (int piInd = 0; piInd < posterior.Count(); piInd++) {
        posterior[piInd] /= totalProb;
        // Normalizing gives 0.267, 0.333 and 0.4, so bestPi becomes 0.6; the strict comparison
        // keeps the first of tied entries.
        if (posterior[piInd] > greatestProb) {
          greatestProb = posterior[piInd];
          bestPi = game.Pis[piInd];
        }
      }
      // With a pot of 4 and 2 staked, 0.4 * 4 - 2 = -0.4, so the player keeps tossing.
      expectedPayoff = greatestProb * game.Pot - totalBet;
    }

    public void Ante(double value) {
      game.AcceptAnte(value);
      balance -= value;
      totalBet += value;
    }

    public void PlaceBet(double value) {
      game.AcceptBet(value);
      balance -= value;
      totalBet += value;
    }

    public void ChooseNextMove() {
      // The NaN set by Reset compares false, so before any toss the choice is a toss.
      if (expectedPayoff > 0) {
        NextMove = new string[] { "call", bestPi.ToString() };
      } else {
        NextMove = new string[] { "toss" };
      }
    }

    public string[] NextMove {
      get { return nextMove; }
      set { nextMove = value; }
    }

    public void AcceptVictory() {
      balance += game.Pot;
      totalBet = 0;
      expectedPayoff = 0;
    }

    public double Balance {
      get { return balance; }
      set { balance = value; }
    }

    public double TotalBet {
      get { return totalBet; }
      set { totalBet = value; }
    }

    public double[] Posterior {
      get { return posterior; }
      set { posterior = value; }
    }
  }
}
