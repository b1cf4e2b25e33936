/*
 * Two result holders for a combined tension and shear check, one for steel failure and one for
 * other failure, with identical members that store interaction values, a ratio Beta and a comment.
 */
using System;
using MITALOR.Contracts;

namespace MITALOR.Project
{
  [Serializable]
	public class CombinedTensionShearSteelFailure : ICombinedTensionShearSteelFailure
	{
    public bool Relevant { get; set; } = false;
    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, only a relevant check with Beta above 1 fails:
    /// Beta 1.0 passes, 1.2 fails, and an irrelevant check never fails.
    /// </summary>
    public bool IsFailed { get { if ( Relevant && Beta <= 1 || !Relevant ) { return false; } return true; } }
    public double NBeta { get; set; } = 0;
    public double VBeta { get; set; } = 0;
    public double Alpha { get; set; } = 0;
    public double Beta { get; set; } = 0;
    public string Comment { get; set; }
    public void Clear()
    {
      Relevant = false;
      Beta = 0;
      Comment = "";
      NBeta = 0;
      VBeta = 0;
      Alpha = 0;

    }
  }

  [Serializable]
	public class CombinedTensionShearOtherFailure : ICombinedTensionShearOtherFailure
	{
    public bool Relevant { get; set; } = false;
    /// <summary>
    /// Same rule as the steel variant: only relevant and Beta above 1 fails.
    /// </summary>
    public bool IsFailed { get { if ( Relevant && Beta <= 1 || !Relevant ) { return false; } return true; } }
    public double NBeta { get; set; } = 0;
    public double VBeta { get; set; } = 0;
    public double Alpha { get; set; } = 0;
    public double Beta { get; set; } = 0;
    public string Comment { get; set; }
    public void Clear()
    {
      Relevant = false;
      Beta = 0;
      Comment = "";
      NBeta = 0;
      VBeta = 0;
      Alpha = 0;
    }
  }

}
