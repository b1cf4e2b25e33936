/*
 * Result holders for two checks of reinforcement under shear, steel failure and anchorage failure.
 * Each keeps the inputs of its check, the ratio Beta and a comment. IsFailed is computed rather
 * than stored: it depends on Relevant and Beta, and for anchorage also on LdbTooLong. Clear marks
 * a check as not relevant and resets Beta, Comment and most inputs.
 */
using System;
using MITALOR.Contracts;

namespace MITALOR.Project
{
  [Serializable]
	public class ReinforcementInShearSteelFailure : IReinforcementInShearSteelFailure
	{
    public bool Relevant { get; set; } = false;
    /// <summary>
    /// A relevant check with Beta up to 1 passes and Beta 1.3 fails; a check that is not relevant
    /// never fails, whatever its Beta.
    /// </summary>
    public bool IsFailed { get { if ( Relevant && Beta <= 1 || !Relevant ) { return false; } return true; } }
    public double VEd { get; set; } = 0;
    public double NEdre { get; set; } = 0;
    public double NRkre { get; set; } = 0;
    public double GammaMsre { get; set; } = 0;
    public double Ds { get; set; } = 0;
    public double C1 { get; set; } = 0;
    public double Fyk { get; set; } = 0;
    public int LegNum { get; set; } = 0;
    public int Edge { get; set; } = 0;
    public double k6 { get; set; } = 0;
    public double Beta { get; set; } = 0;
    public string Comment { get; set; }

    public void Clear()
    {
      Relevant = false;
      Beta = 0;
      Comment = "";
      NEdre = 0;
      NRkre = 0;
      GammaMsre = 0;
      Ds = 0;
      C1 = 0;
      LegNum = 0;
      Edge = 0;
      Fyk = 0;
      k6 = 0;

    }
  }

  [Serializable]
	public class ReinforcementInShearAnchorageFailure : IReinforcementInShearAnchorageFailure
	{
    public bool Relevant { get; set; } = false;
    /// <summary>
    /// Anchorage fails when it is relevant and either Beta exceeds 1 or LdbTooLong is set. For
    /// example, Beta 0.8 with LdbTooLong true still counts as failed.
    /// </summary>
    public bool IsFailed { get { if ( Relevant && Beta <= 1 && !LdbTooLong || !Relevant ) { return false; } return true; } }
    public double Fbd { get; set; } = 0.0;
    public double Ds { get; set; } = 0.0;
    public double Alpha { get; set; } = 0.0;
    public int LegNum { get; set; } = 0;
    public double Beta { get; set; } = 0.0;
    public double Lbrqd { get; set; } = 0.0;
    public double Fyk { get; set; } = 0.0;
    public double Asrqd { get; set; } = 0.0;
    public double As { get; set; } = 0.0;
    public string Comment { get; set; }
    public bool LdbTooLong { get; set; } = false;

    public void Clear()
    {
      Relevant = false;
      Beta = 0;
      Comment = "";
      Fbd = 0;
      Ds = 0;
      Alpha = 0;
      LegNum = 0;
      Lbrqd = 0;
      Asrqd = 0;
      As = 0;
      Fyk = 0;
      As = 0;
      LdbTooLong = false;
    }
  }

}
