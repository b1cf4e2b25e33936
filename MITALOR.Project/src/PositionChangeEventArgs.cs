using System;

namespace MITALOR.Project
{
  public enum EPositionChangeEventResult
  {
    Accept,
    Decline,
    Cancel
  }

  /// <summary>
  /// Answer to the question whether the changes of a position are taken over.
  /// </summary>
  public class PositionChangeEventArgs : EventArgs
  {
    public EPositionChangeEventResult Result { get; set; }
  }
}
