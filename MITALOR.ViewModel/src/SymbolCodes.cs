/*
 * Holds XML or HTML character references as plain strings, named after Greek letters and
 * comparison symbols. They turn into single characters only where a markup parser resolves them,
 * and used as ordinary text they show the reference as written.
 */
namespace MITALOR.ViewModel
{
  public static class SymbolCodes
  {
    static public string aplha = "&#945;";
    static public string beta = "&#946;";
    static public string gamma = "\t&#947;";
    static public string delta = "&#948;";
    static public string epsilon = "&#949;";
    static public string mu = "&#956;";
    static public string nu = "&#957;";
    static public string theta = "&#952;";
    static public string kappa = "&#954;";
    static public string rho = "&#961;";
    static public string tau = "&#964;";
    static public string sigma = "&#963;";
    static public string psi = "&#968;";
    static public string pi = "&#960;";
    static public string LessThanEqual = "&#8804;";
    static public string GreaterThanEqual = "&#8805;";
    /// <summary>
    /// The characters that markup reserves use named entities instead of numeric codes.
    /// </summary>
    static public string GreaterThan = "&gt;";
    static public string LessThan = "&lt;";
    static public string Backslash = "&quot;";
    static public string And = "&amp;";
    static public string Bullet = "&#8226;";
    static public string Quarter = "&#188;";
  }
}
