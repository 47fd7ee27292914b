/*
 * Simulates a hidden coin for a guessing game. One of several heads probabilities is drawn
 * according to a prior, and tosses of that coin are tallied as tails (0) and heads (1). Stakes
 * paid in are pooled in a pot. Callers toss, compare a guessed probability against the hidden one,
 * and pay the pot out through RewardVictory.
 */
using System.Collections.Generic;
using System.Linq;
using Troschuetz.Random;

namespace Lola {
  public class Game {
    private double pot;
    private int index;

    private double[] pis;
    private double[] prior;
    private int[] counts;
    /// <summary>
    /// Holds one Bernoulli distribution per entry of pi, all sharing one Mersenne Twister
    /// generator; Alpha is the chance that Next returns 1.
    /// </summary>
    private List<BernoulliDistribution> flip;
    private MT19937Generator mt;

    public Game(double[] pi, double[] prior) {
      this.pis = pi;
      this.prior = prior;

      mt = new MT19937Generator();
      flip = new List<BernoulliDistribution>();
      foreach (double pr in pi) {
        flip.Add(new BernoulliDistribution(mt));
        flip.Last().Alpha = pr;
      }

      pot = 0;
      counts = new int[2];
      SelectNewCoin();
    }

    /// <summary>
    /// Clears the counts and draws a new coin but leaves the pot, so stakes from a drawn round stay
    /// in it.
    /// </summary>
    public void Reset() {
      counts = new int[2];
      SelectNewCoin();
    }

    public void SelectNewCoin() {
      ContinuousUniformDistribution uniform = new ContinuousUniformDistribution(mt);
      uniform.Alpha = 0;
      uniform.Beta = 1;
      double unif = uniform.NextDouble();

      index = 0;
      double cumulativeProb = prior[index];

      // Walks the cumulative prior until it passes the uniform draw; with prior {1/3, 1/3, 1/3}
      // and a draw of 0.5 it stops at index 1. The length bound keeps index in range if the sums
      // fall short through rounding.
      while (unif > cumulativeProb && index < prior.Length - 1) {
        index++;
        cumulativeProb += prior[index];
      }
    }

    public int Toss() {
      int tossValue = flip[index].Next();
      counts[tossValue]++;
      return tossValue;
    }

    public void AcceptAnte(double amount) {
      pot += amount;
    }

    public void AcceptBet(double amount) {
      pot += amount;
    }

    public bool ExamineCall(double piGuess) {
      if (pis[index] != piGuess)
        return false;
      return true;
    }

    public void RewardVictory(Player winner) {
      // The winner is credited before the pot is zeroed, since AcceptVictory reads Pot.
      winner.AcceptVictory();
      pot = 0;
    }

    public double TruePi() {
      return pis[index];
    }

    public double Pot {
      get { return pot; }
    }

    public double[] Pis {
      get { return pis; }
    }

    public double[] Prior {
      get { return prior; }
    }

    public int[] Counts {
      get { return counts; }
    }
  }
}
