/*
 * Result holders for the steel and anchorage checks of reinforcement in tension, each keeping the
 * inputs of its check, the ratio Beta and a comment. IsFailed is computed, never stored: only a
 * relevant check can fail, and the anchorage check also fails when LdbTooLong is set. Clear marks
 * a check as not relevant and resets Beta, Comment and most inputs.
 */
using System;
using MITALOR.Contracts;

namespace MITALOR.Project
{
  [Serializable]
	public class ReinforcementInTensionSteelFailure : IReinforcementInTensionSteelFailure
	{
    public bool Relevant { get; set; } = false;
    /// <summary>
    /// Since &amp;&amp; binds before ||, a relevant check with Beta of exactly 1 passes while 1.01
    /// fails, and an irrelevant check is never failed.
    /// </summary>
    public bool IsFailed { get { if ( Relevant && Beta <= 1 || !Relevant ) { return false; } return true; } }

    public double Nedre { get; set; } = 0;
    public double NRkre { get; set; } = 0;
    public double GammaMsre { get; set; } = 0;
    public double Ds { get; set; } = 0;
    public double As { get; set; } = 0;
    public double Fyk { get; set; } = 0;
    public int LegNum { get; set; } = 0;
    public double Beta { get; set; } = 0;
    public string Comment { get; set; }
    public void Clear()
    {
      Relevant = false;
      Beta = 0;
      Comment = "";
      NRkre = 0;
      GammaMsre = 0;
      Fyk = 0;
      LegNum = 0;
      As = 0;

    }
  }

  [Serializable]
	public class ReinforcementInTensionAnchorageFailure: IReinforcementInTensionAnchorageFailure
	{
    public bool Relevant { get; set; } = false;
    /// <summary>
    /// Besides Beta above 1, LdbTooLong on its own makes a relevant check fail. For example, Beta
    /// 0.5 with LdbTooLong true is failed.
    /// </summary>
    public bool IsFailed { get { if ( Relevant && Beta <= 1 && !LdbTooLong || !Relevant ) { return false; } return true; } }
    public double Neda { get; set; } = 0.0;
    public double NRda { get; set; } = 0.0;
    public double Fbd { get; set; } = 0.0;
    public double Ds { get; set; } = 0.0;
    public double DH { get; set; } = 0.0;
    public double R { get; set; } = 0.0;
    public double L1 { get; set; } = 0.0;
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
      NRda = 0;
      Fbd = 0;
      Ds = 0;
      L1 = 0;
      Alpha = 0;
      LegNum = 0;
      Lbrqd = 0;
      Asrqd = 0;
      As = 0;
      Fyk = 0;
      LegNum = 0;
      As = 0;
      LdbTooLong = false;
    }
  }

}
