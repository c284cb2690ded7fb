using System.IO;
using System.Text;

namespace MyUtils {
  /// <summary>
  /// Overwrites a MIF or MID file in the given encoding.
  /// </summary>
  public class CommandWriter : StreamWriter {
    public CommandWriter(string aFileName, Encoding aEncoding) : base(aFileName, false, aEncoding) { }
  }
}
