using System.IO;
using System.Text;

namespace MyUtils {
  /// <summary>
  /// Reads a MIF or MID file line by line in the given encoding; ReadLine gives null at the end.
  /// </summary>
  public class CommandReader : StreamReader {
    public CommandReader(string aFileName, Encoding aEncoding) : base(aFileName, aEncoding) { }
  }
}
