/*
 * Immutable validation message carrying an ID, a type and text.
 */
using MITALOR.Contracts;
using System;

namespace MITALOR.Project
{
  [Serializable]
  internal class ValidationMessage : IValidationMessage
  {
    public ValidationMessage(EValidationMessageID id, EValidationMessageType type, string message)
    {
      ValidationID = id;
      Type = type;
      Message = message;
    }
    /// <summary>
    /// ID is the integer value of ValidationID.
    /// </summary>
    public int ID => (int)ValidationID;
    public EValidationMessageType Type { get; private set; }
    public string Message { get; private set; }
    public EValidationMessageID ValidationID { get; private set; }
    
    #region IEquatable

    public override int GetHashCode() => base.GetHashCode();

    public override bool Equals( object obj ) => this.Equals( obj as IValidationMessage );

    /// <summary>
    /// Equality looks only at Type and the numeric ID, so two messages with the same ID and type
    /// but different text are equal.
    /// </summary>
    public bool Equals( IValidationMessage obj ) => obj != null && Type == obj.Type && ID == obj.ID;
    #endregion //IEquatable
  }
}
