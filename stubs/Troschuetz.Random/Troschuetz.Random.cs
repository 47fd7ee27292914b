// Stand-in for the Troschuetz.Random library, which no registry here serves. It holds only what
// Lola's Game calls, and hands every draw on to MathNet.Numerics.
using MathNet.Numerics.Distributions;
using MathNet.Numerics.Random;

namespace Troschuetz.Random {
  /// <summary>
  /// A Mersenne Twister; every distribution built on one instance draws from its single stream.
  /// </summary>
  public class MT19937Generator {
    internal readonly MersenneTwister Source = new MersenneTwister();
  }

  /// <summary>
  /// Gives 1 with chance Alpha, else 0.
  /// </summary>
  public class BernoulliDistribution {
    private MT19937Generator generator;

    public BernoulliDistribution(MT19937Generator generator) {
      this.generator = generator;
    }

    public double Alpha { get; set; }

    public int Next() {
      return Bernoulli.Sample(generator.Source, Alpha);
    }
  }

  /// <summary>
  /// Gives a double spread evenly between Alpha and Beta.
  /// </summary>
  public class ContinuousUniformDistribution {
    private MT19937Generator generator;

    public ContinuousUniformDistribution(MT19937Generator generator) {
      this.generator = generator;
    }

    public double Alpha { get; set; }

    public double Beta { get; set; }

    public double NextDouble() {
      return ContinuousUniform.Sample(generator.Source, Alpha, Beta);
    }
  }
}
