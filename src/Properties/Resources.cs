using System.IO;

namespace Lola.Properties {
  /// <summary>
  /// The sounds embedded from Resources/; each call gives a new stream, so every play starts at
  /// the beginning.
  /// </summary>
  internal static class Resources {
    private static Stream embeddedWav(string name) {
      return typeof(Resources).Assembly.GetManifestResourceStream("Lola.Resources." + name + ".wav");
    }

    internal static Stream coin_flip {
      get { return embeddedWav("coin_flip"); }
    }

    internal static Stream coinstable {
      get { return embeddedWav("coinstable"); }
    }

    internal static Stream small_exterior_crowd_applause_with_cheering {
      get { return embeddedWav("small_exterior_crowd_applause_with_cheering"); }
    }

    internal static Stream small_group_of_people_booing {
      get { return embeddedWav("small_group_of_people_booing"); }
    }

    internal static Stream small_crowd_saying_ooo {
      get { return embeddedWav("small_crowd_saying_ooo"); }
    }
  }
}
